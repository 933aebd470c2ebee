/*
 * Configures a reusable message dialog whose style decides which buttons show and which objects
 * forward clicks to OnClickCallBack. The ShowDialog overloads first store an optional
 * destroy-on-click flag or callback, then apply style, content and title. delegate_ receives 0 for
 * a background tap on a text-only dialog and 1 or 2 for the two buttons. The dialog asks
 * DialogManager to destroy itself when the background closes a text-only dialog, or after any
 * click when destroy-on-click is set.
 */
using UnityEngine;

public class SimpleDialog : BaseWindow
{
    public UILabel contextLabel_;
    public GameObject BackGround;
    public GameObject button01_;
    public GameObject button02_;
    public GameObject DebrisSell_;
    public UILabel FoodNumber_;
    private DialogStyle dialogStyle_;

    private string content_ = string.Empty;

    /// <summary>
    /// Called with the button number; when null, clicks only go through the destroy logic.
    /// </summary>
    public OnClickDialogDelegate delegate_;

    /// <summary>
    /// False by default, so button clicks leave the dialog open unless DestoryOnClick(true) was
    /// called.
    /// </summary>
    private bool bDestroyOnClick_;

    public delegate void OnClickDialogDelegate(int buttonID);

    // Use this for initialization
    void Start()
    {
        AnimationStart(false);
    }

    /// <summary>
    /// Swaps the text label for the DebrisSell_ group and writes number into FoodNumber_; it
    /// neither sets a style nor hooks any click handler.
    /// </summary>
    public void ShowDebrisSell(string number, string title)
    {
        SetTitle(title);
        contextLabel_.gameObject.SetActive(false);
        DebrisSell_.SetActive(true);
        FoodNumber_.text = number;
    }

    public void ShowDialog(string content, string title)
    {
        SetContent(content);
        SetTitle(title);
    }

    public void ShowDialog(string content, string title, DialogStyle style)
    {
        SetStyle(style);
        SetContent(content);
        SetTitle(title);
    }

    public void ShowDialog(string content, string title, DialogStyle style, bool bDestroyOnClick)
    {
        DestoryOnClick(bDestroyOnClick);
        ShowDialog(content, title, style);
    }

    public void ShowDialog(string content, string title, DialogStyle style, OnClickDialogDelegate callback)
    {
        SetDelegate(callback);
        ShowDialog(content, title, style);
    }

    /// <summary>
    /// ButtonCallBackRemove is the matching removal for the button subscriptions made here.
    /// </summary>
    public void SetStyle(DialogStyle style)
    {
        dialogStyle_ = style;
        if (DialogStyle.EN_DIALOG_TYPE_ONLY_CONTEXT == dialogStyle_)
        {
            button01_.SetActive(false);
            button02_.SetActive(false);
            // With no buttons shown, the label is moved to y 12, sized 430 by 130 and set to
            // shrink long text to fit that box.
            contextLabel_.transform.localPosition = new Vector3(0f, 12f, 0f);
            contextLabel_.overflowMethod = UILabel.Overflow.ShrinkContent;
            contextLabel_.GetComponent<UIWidget>().SetDimensions(430, 130);
            // The background becomes the only click target; OnClickCallBack reports it as 0.
            UIEventListener.Get(BackGround).onClick += OnClickCallBack;
        }
        else if (DialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON == dialogStyle_)
        {
            button01_.SetActive(true);
            Vector3 vButtonPos = button01_.transform.localPosition;
            // Only x is reset to 0, which centres the single button while keeping its vertical
            // position.
            button01_.transform.localPosition = new Vector3(0, vButtonPos.y, 0);
            button02_.SetActive(false);
            UIEventListener.Get(button01_).onClick += OnClickCallBack;
            UIEventListener.Get(button01_).onPress += OnPressHandleEvent;
        }
        else if (DialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON == dialogStyle_)
        {
            button01_.SetActive(true);
            button02_.SetActive(true);
            UIEventListener.Get(button01_).onClick += OnClickCallBack;
            UIEventListener.Get(button02_).onClick += OnClickCallBack;
            UIEventListener.Get(button01_).onPress += OnPressHandleEvent;
            UIEventListener.Get(button02_).onPress += OnPressHandleEvent;
        }
        else if (DialogStyle.EN_DIALOG_TYPE_THREE_BUTTON == dialogStyle_)
        {
            // Wired the same way as the double-button style.
            button01_.SetActive(true);
            button02_.SetActive(true);
            UIEventListener.Get(button01_).onClick += OnClickCallBack;
            UIEventListener.Get(button02_).onClick += OnClickCallBack;
            UIEventListener.Get(button01_).onPress += OnPressHandleEvent;
            UIEventListener.Get(button02_).onPress += OnPressHandleEvent;
        }
    }

    public void ButtonCallBackRemove()
    {
        if (button01_ != null)
        {
            UIEventListener.Get(button01_).onClick -= OnClickCallBack;
            UIEventListener.Get(button01_).onPress -= OnPressHandleEvent;
        }
        if (button02_ != null)
        {
            UIEventListener.Get(button02_).onClick -= OnClickCallBack;
            UIEventListener.Get(button02_).onPress -= OnPressHandleEvent;
        }
    }

    public void SetButtonContent(string strButton01)
    {

    }

    public void SetButtonContent(string strButton01, string strButton02)
    {
        SetButtonContent(strButton01);
    }

    public void SetButtonContent(string strButton01, string strButton02, string strButton03)
    {
    }

    public void SetDelegate(OnClickDialogDelegate callback)
    {
        delegate_ = callback;
    }

    public void SetVisiable(bool bShow)
    {
        if (gameObject != null)
            gameObject.SetActive(bShow);
    }

    public void DestoryOnClick(bool bDestory)
    {
        bDestroyOnClick_ = bDestory;
    }

    public void SetContent(string content)
    {
        content_ = content;
        contextLabel_.text = content_;
    }

    public void SetContent(string content, Color32 contentColor)
    {
        SetContent(content);
        SetContentColor(contentColor);
    }

    public void SetContentColor(Color32 color)
    {
        contextLabel_.color = color;
    }

    public void SetTitle(string title)
    {

    }

    public void SetTitle(string title, Color32 titleColor)
    {
        SetTitle(title);
        SetTitleColor(titleColor);
    }

    public void SetTitleColor(Color32 titleColor)
    {

    }

    /// <summary>
    /// For a background tap in text-only style, destruction is requested before delegate_(0) runs,
    /// and the tap then still reaches the bDestroyOnClick_ check at the end. Button taps call
    /// delegate_ first and only then may request destruction.
    /// </summary>
    public void OnClickCallBack(GameObject button)
    {
        if (button == BackGround && DialogStyle.EN_DIALOG_TYPE_ONLY_CONTEXT == dialogStyle_)
        {
            ISingleton<DialogManager>.Instance().DestoryDialog(this, 0f);
            if (delegate_ != null)
            {
                delegate_(0);
            }
        }

        if (button == button01_)
        {
            if (delegate_ != null)
            {
                delegate_(1);
            }
        }
        else if (button == button02_)
        {
            if (delegate_ != null)
            {
                delegate_(2);
            }
        }
        // Checked for every click routed here, after any delegate call has run.
        if (bDestroyOnClick_)
            ISingleton<DialogManager>.Instance().DestoryDialog(this, 0f);
    }

    /// <summary>
    /// Forwards both press and release to the shared UtilityFunction handler.
    /// </summary>
    private void OnPressHandleEvent(GameObject obj, bool press)
    {
        UtilityFunction.OnPressHandleEvent(obj, press);
    }
}
