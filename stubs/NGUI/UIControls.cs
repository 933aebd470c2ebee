// Stand-in for NGUI's controls: UIButton, UIToggle, UISlider, UIScrollBar, UIInput, UIScrollView; they act on the messages NGUI's camera sends.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // The button's collider: a disabled button's collider is off, so no touch reaches its object at all.
    [SerializeField] bool mColliderEnabled = true;

    public bool isEnabled
    {
        get { return enabled && mColliderEnabled; }
        set { mColliderEnabled = value; }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }

    /// <summary>False for the object of a disabled button: NGUI's camera sends it nothing.</summary>
    internal static bool Touchable(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        return button == null || button.mColliderEnabled;
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>Toggles sharing a non-zero group are radio buttons: turning one on turns the others off.</summary>
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mIsActive; }
        set { Set(value); }
    }

    void OnEnable()
    {
        list.RemoveAll(t => t == null || t.gameObject == null);
        list.Add(this);
    }

    void OnDisable() { list.Remove(this); }

    // A value set before the toggle starts is only recorded: NGUI sets it when the toggle starts,
    // turning the rest of its group off, and reports it then.
    void Start()
    {
        bool state = mIsActive;
        mIsActive = !state;
        mStarted = true;
        Set(state);
    }

    void OnClick()
    {
        // A radio button that is on stays on when clicked again.
        if (enabled && UIButton.Touchable(gameObject) && !(group != 0 && mIsActive)) value = !value;
    }

    void Set(bool state)
    {
        if (state == mIsActive) return;
        // An object not in the scene yet (a view being loaded) leaves the live toggles alone.
        if (state && group != 0 && gameObject.activeInHierarchy)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other != null && other.group == group) other.Set(false);
            }
        }
        mIsActive = state;
        if (mStarted) EventDelegate.Execute(onChange);
    }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;

    // NGUI reports the starting value once, when the slider starts.
    void Start() { EventDelegate.Execute(onChange); }

    /// <summary>0..1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIScrollBar : UISlider { }

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    /// <summary>No clipping is drawn, so there is no scroll offset to bring in line with the scroll bars.</summary>
    public void UpdatePosition() { }
}
