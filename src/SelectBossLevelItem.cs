/*
 * Shows one boss-level entry in a level-select list and starts that level when tapped. SetData
 * fills the label, the lock state and the "new" marker from a SelectBossLevelItemInfo, and keeps
 * that info for the click handler, so it must run before the button can be pressed. OnEnable adds
 * the listeners and OnDisable removes them. Drag start and end on the slider button are
 * rebroadcast through Messenger, so other listeners can react to drags that begin on this item.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SelectBossLevelItem : MonoBehaviour
{
    public UIButton btnSelectLevel;
    public UILabel labLevel;
    public UISprite sprFlag;
    public UISprite sprBoss;
    public GameObject goLock;
    public UIButton btnSlider;
    /// <summary>
    /// Index 0 is the font for unlocked levels and index 1 is the font for locked ones; SetData
    /// reads both, so the list needs at least two entries.
    /// </summary>
    public List<UIFont> listFont;
    public UISprite sprNew;

    private SelectBossLevelItemInfo _itemInfo;

    /// <summary>
    /// Stops handlers being subscribed twice if OnEnable runs again without OnDisable, and stops
    /// RemoveListener from removing handlers that were never added.
    /// </summary>
    private bool _bInitListener = false;

    #region 生命周期
    private void Awake()
    {
    }

    private void OnEnable()
    {
        AddListener();
    }

    private void OnDisable()
    {
        RemoveListener();
    }
    #endregion

    private void AddListener()
    {
        if (_bInitListener)
        {
            return;
        }
        _bInitListener = true;
        UtilityFunction.AddButtonClickListener(btnSelectLevel, OnClickBtnSelectLevel, "effect_select_level_btn");

        UIEventListener.Get(btnSlider.gameObject).onDragStart += OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlider.gameObject).onDragEnd += OnClickBtnSlideDragEnd;
    }

    private void RemoveListener()
    {
        if (!_bInitListener)
        {
            return;

        }
        _bInitListener = false;
        UtilityFunction.RemoveButtonClickListener(btnSelectLevel);
        UIEventListener.Get(btnSlider.gameObject).onDragStart -= OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlider.gameObject).onDragEnd -= OnClickBtnSlideDragEnd;
    }

    #region UI响应
    /// <summary>
    /// With no keys left, this opens the buy-key panel instead. Otherwise it spends one key, loads
    /// the stored chapter and level, and closes the level-select, main menu and newbie guide
    /// windows.
    /// </summary>
    private void OnClickBtnSelectLevel(GameObject go)
    {
        if (ISingleton<UserInfoMgr>.Instance().Key <= 0)
        {
            ISingleton<BuyKeyPanelMgr>.Instance().ShowBuyKeyPanel();
        }
        else
        {
            ISingleton<UserInfoMgr>.Instance().Key--;
            ISingleton<GameControl>.Instance().LoadLevel(_itemInfo.nChapterID, _itemInfo.nLevelID);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL, true, true);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL, true, true);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL, true, true);
        }
    }
    #endregion

    public void SetData(SelectBossLevelItemInfo info)
    {
        if (info == null)
        {
            Logger.e("SelectLevelItem's setData's info is null");
            return;
        }
        _itemInfo = info;

        labLevel.bitmapFont = info.bUnlock ? listFont[0] : listFont[1];
        labLevel.text = info.strLevelNum;
        btnSelectLevel.isEnabled = info.bUnlock;
        goLock.SetActive(!info.bUnlock);
        this.gameObject.SetActive(true);
        // Kills any looping tween left on the marker by an earlier SetData call on this item
        // before hiding it; otherwise that infinite tween would keep running.
        sprNew.transform.DOKill();
        sprNew.gameObject.SetActive(false);

        if (ISingleton<UserInfoMgr>.Instance().IsNewestBossLevel(info.nLevelID))
        {
            PlayNewLevelTween();
        }
    }

    /// <summary>
    /// 滑动条滑动时滑动条也滑动
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnSlideDragStart(GameObject go)
    {
        Messenger.Broadcast<GameObject>(UIEventType.EN_UI_DRAG_START, go);
    }

    /// <summary>
    /// 滑动条
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnSlideDragEnd(GameObject go)
    {
        Messenger.Broadcast<GameObject>(UIEventType.EN_UI_DRAG_END, go);
    }

    private void PlayNewLevelTween()
    {
        sprNew.gameObject.SetActive(true);
        // Moves the marker to local y 80 over one second and back again, with -1 meaning endless
        // loops, until the DOKill in SetData stops it.
        sprNew.transform.DOLocalMoveY(80, 1.0f).SetLoops(-1,LoopType.Yoyo);
    }
}

public class SelectBossLevelItemInfo
{
    public string strLevelNum = string.Empty;
    public bool bUnlock = false;
    public bool bPassed = false;
    public int nLevelID;
    public int nChapterID;
    public int nPosX;
    public int nPosY;
    public int nStarNum;
}
