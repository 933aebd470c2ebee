/*
 * Builds and drives the level-select screen from UserInfoMgr.CurrSelectChapterID, where 0 means
 * the boss levels and 1 to MaxChapterID mean normal chapters. Each view change follows the same
 * sequence: update the chapter id, call GetData to refill the info lists from config and player
 * progress, call CreateItem to rebuild the item objects from those lists, then call RefreshBg and
 * RefreshTitle. Swipes on the slider step through normal chapters with wrap-around. The two
 * toggles switch between boss mode and the last normal chapter. When
 * SelectLevelPanelMgr.bAlphaAnim is set, the panel opens hidden and fades in once the book
 * animation-end event arrives, and the newbie guide is shown at the end of whichever path runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class SelectLevelPanel : BaseWindow
{
    public UIWidget widgetSelectLevel;                              //选关界面
    public GameObject goSelectLevelItem;                            //关卡Item
    public GameObject goSelectBossLevelItem;                        //boss关卡Item
    public GameObject goSelectLevelGrid;                            //获取每个界面ScrollView
    public GameObject goSelectLevelBg;                              //背景
    public GameObject goMask;                                       //面板遮罩层(播放书本特效的时候点重复按钮等一些操作对书本的影响)
    public GameObject goBookEffect;                                 //选关切换效果

    public UIToggle toggleNormal;                                   //上端切换按钮
    public UIToggle toggleBoss;

    public UIButton btnSlider;                                      //滑动按钮

    public UITexture textureBg;                                     //背景图片
    /// <summary>
    /// Indexed directly by chapter id, so element 0 is the boss-mode background and element n is
    /// the background of chapter n.
    /// </summary>
    public List<Texture> listTextureBg;                             //背景切换内存
    public UILabel labTitle;                                        //背景title

    /// <summary>
    /// One delegate instance is kept so the same object can be added to both toggles' onChange
    /// lists and later removed from them.
    /// </summary>
    private EventDelegate _edToggleChange;                          //事件切换委托
    /// <summary>
    /// True while listeners are registered; AddListener and RemoveListener return early when it
    /// already holds the wanted value, so neither registers or removes twice in a row.
    /// </summary>
    private bool _bInitListener = false;

    /// <summary>
    /// Filled by GetData and read by CreateItem; only the list matching the current mode is
    /// refilled, and the other keeps its last contents.
    /// </summary>
    private List<SelectLevelItemInfo> _listSelectLevelItemInfo = new List<SelectLevelItemInfo>();               //关卡列表
    private List<SelectBossLevelItemInfo> _listSelectBossLevelItemInfo = new List<SelectBossLevelItemInfo>();   //关卡列表

    private Vector2 _v2SlideStart = Vector2.zero;                   //滑动起始位置
    private Vector2 _v2SlideEnd = Vector2.zero;                     //滑动结束位置

    /// <summary>
    /// Remembers the last normal chapter, so switching back from boss mode (chapter 0) restores it;
    /// it is updated after every swipe.
    /// </summary>
    private int _nCurrNormalChapterID = 1;                          // 退出Boss关卡时的章节id

    public UILabel labLeftToggleBoss;                           //boss

    private void Awake()
    {
        InitData();
    }

    void Start()
    {
        // 播放音乐
        ISingleton<SoundManager>.Instance().PlayBackgroundAudio("music_mainscene");
    }

    private void OnEnable()
    {
        // Runs on every show, so items are rebuilt from current progress even though InitData
        // already built them in Awake; listeners are added first so toggle and drag events are
        // live.
        AddListener();
        InitUI();
        GetData();
        CreateItem();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    private void InitData()
    {
        _edToggleChange = new EventDelegate(OnToggleChange);

        // A stored chapter of 0 (boss mode) falls back to chapter 1, so each new instance starts
        // in normal mode; the result is written back so later reads agree.
        _nCurrNormalChapterID = ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID != 0 ? ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID : 1;
        ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID = _nCurrNormalChapterID;
        GetData();CreateItem();
        RefreshBg(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
        RefreshTitle(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
    }

    void AddListener()
    {
        if (_bInitListener)
            return;

        _bInitListener = true;

        // 初始化选关
        Messenger.AddListener(OnBookAnimComplete, UIEventType.EN_UI_BOOK_ANIM_END);

        // 滑动按钮事件监听
        Messenger.AddListener<GameObject>(OnClickBtnSlideDragStart, UIEventType.EN_UI_DRAG_START);
        Messenger.AddListener<GameObject>(OnClickBtnSlideDragEnd, UIEventType.EN_UI_DRAG_END);

        // 退出回到主界面
        Messenger.AddListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);

        // Both toggles share one handler, which reads the toggle values rather than which toggle
        // fired.
        EventDelegate.Add(toggleNormal.onChange, _edToggleChange);
        EventDelegate.Add(toggleBoss.onChange, _edToggleChange);

        // The same drag handlers are also reached through the Messenger drag events registered
        // above.
        UIEventListener.Get(btnSlider.gameObject).onDragStart += OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlider.gameObject).onDragEnd += OnClickBtnSlideDragEnd;
    }

    void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        // 初始化选关
        Messenger.RemoveListener(OnBookAnimComplete, UIEventType.EN_UI_BOOK_ANIM_END);

        // 滑动按钮事件移除
        Messenger.RemoveListener<GameObject>(OnClickBtnSlideDragStart, UIEventType.EN_UI_DRAG_START);
        Messenger.RemoveListener<GameObject>(OnClickBtnSlideDragEnd, UIEventType.EN_UI_DRAG_END);

        // 退出回到主界面
        Messenger.RemoveListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);

        EventDelegate.Remove(toggleNormal.onChange, _edToggleChange);
        EventDelegate.Remove(toggleBoss.onChange, _edToggleChange);

        UIEventListener.Get(btnSlider.gameObject).onDragStart -= OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlider.gameObject).onDragEnd -= OnClickBtnSlideDragEnd;
    }

    void InitUI()
    {
        labLeftToggleBoss.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_Boss"); 

        UIPanel pan = transform.GetComponent<UIPanel>();
        if (pan != null)
        {
            // With the book animation, the whole panel fades from 0 to 1 over one second after a
            // one-second delay, while the level widget and both toggle sprites stay at alpha 0
            // until OnBookAnimComplete fades them in.
            if (ISingleton<SelectLevelPanelMgr>.Instance().bAlphaAnim)
            {
                pan.alpha = 0.0f;
                DOTween.To(x => { pan.alpha = x; }, 0.0f, 1.0f, 1.0f).SetDelay(1.0f);
                widgetSelectLevel.alpha = 0.0f;
                toggleNormal.GetComponent<UISprite>().alpha = 0.0f;
                toggleBoss.GetComponent<UISprite>().alpha = 0.0f;
            }
        }
    }

    void GetData()
    {
        // Chapter 0 loads the boss levels' config; any other id loads that chapter's normal
        // levels.
        List<SelectLevelConfig> listSelectLevelConfig = ISingleton<SelectLevelConfigMgr>.Instance().GetSelectLevelConfigByCID(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
        if (ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID == 0)
        {
            _listSelectBossLevelItemInfo.Clear();
            for (int i = 0; i < listSelectLevelConfig.Count; ++i)
            {
                SelectLevelConfig config = listSelectLevelConfig[i];
                SelectBossLevelItemInfo info = new SelectBossLevelItemInfo();
                info.nLevelID = config.nID;
                info.nChapterID = config.nCID;

                // Boss levels take their unlock state from saved progress; bPassed is always false
                // here.
                info.bUnlock = ISingleton<UserInfoMgr>.Instance().GetBossLevelUnlock(config.nID);

                info.bPassed = false;
                info.strLevelNum = config.strNum;
                info.nPosX = config.nPosX;
                info.nPosY = config.nPosY;

                _listSelectBossLevelItemInfo.Add(info);
            }
        }
        else
        {
            _listSelectLevelItemInfo.Clear();
            for (int i = 0; i < listSelectLevelConfig.Count; ++i)
            {
                SelectLevelConfig config = listSelectLevelConfig[i];
                SelectLevelItemInfo info = new SelectLevelItemInfo();
                info.nLevelID = config.nID;
                info.nChapterID = config.nCID;
                info.eType = config.eType;

                // Play permission and star score come from saved progress; position and star count
                // come from config.
                info.bCanPlay = ISingleton<UserInfoMgr>.Instance().GetLevelCanPlay(config.nID);
                info.strLevelNum = config.strNum;
                info.nScore = ISingleton<UserInfoMgr>.Instance().GetLevelStar(config.nID);
                info.nPosX = config.nPosX;
                info.nPosY = config.nPosY;
                info.nStarNum = config.nStarNum;
                _listSelectLevelItemInfo.Add(info);
            }
        }

        // Runs after the lists are filled because it can raise bCanPlay on entries of
        // _listSelectLevelItemInfo; it reads that list whatever the current mode.
        openFeederLevel();

        UIParticleSystemControl ctl = transform.GetComponent<UIParticleSystemControl>();
        if (ctl != null)
        {
            // GetUIParticleSystemTypeArray is called before SetOrder here and at every other place
            // the particle control is refreshed.
            ctl.GetUIParticleSystemTypeArray();
            ctl.SetOrder();
        }
    }

    void CreateItem()
    {
        // Existing items are destroyed first, so repeated calls never stack items and each call
        // mirrors the list GetData just filled.
        NGUITools.DestroyChildren(goSelectLevelGrid.transform);

        if (ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID == 0)
        {
            for (int i = 0; i < _listSelectBossLevelItemInfo.Count; ++i)
            {
                SelectBossLevelItemInfo info = _listSelectBossLevelItemInfo[i];
                GameObject item = NGUITools.AddChild(goSelectLevelGrid, goSelectBossLevelItem);
                // Objects are named "Boss" or "Level" plus the level id (level 12 becomes
                // "Level12"), and are placed at the configured position as local coordinates in
                // the grid.
                item.name = "Boss" + info.nLevelID;
                item.transform.localPosition = new Vector2(info.nPosX, info.nPosY);

                SelectBossLevelItem script = item.GetComponent<SelectBossLevelItem>();
                script.SetData(info);
            }
        }
        else
        {
            for (int i = 0; i < _listSelectLevelItemInfo.Count; ++i)
            {
                SelectLevelItemInfo info = _listSelectLevelItemInfo[i];
                GameObject item = NGUITools.AddChild(goSelectLevelGrid, goSelectLevelItem);
                item.name = "Level" + info.nLevelID;
                item.transform.localPosition = new Vector2(info.nPosX, info.nPosY);

                SelectLevelItem script = item.GetComponent<SelectLevelItem>();
                script.SetData(info);
            }
        }

        // During the opening fade this step is left to OnBookAnimComplete, so the particle refresh
        // and the newbie guide happen once, after the fade.
        if (!ISingleton<SelectLevelPanelMgr>.Instance().bAlphaAnim)
        {
            UIParticleSystemControl ctl = transform.GetComponent<UIParticleSystemControl>();
            if (ctl != null)
            {
                ctl.GetUIParticleSystemTypeArray();
                ctl.SetOrder();
            }

            ISingleton<NewbieGuideUIPanelMgr>.Instance().ShowNewbieGuideUIPanel();
        }
    }

    /// <summary>
    /// Fades the toggles and level widget in over 0.5 s. The completion callback then sets the
    /// panel to depth 1, refreshes particle order, clears bAlphaAnim so later CreateItem calls show
    /// the guide themselves, and shows the newbie guide.
    /// </summary>
    void OnBookAnimComplete()
    {
        UISprite uiNormal = toggleNormal.GetComponent<UISprite>();
        UISprite uiBoss = toggleBoss.GetComponent<UISprite>();
        // The toggle fades run only when both sprites exist, but the widget fade and its
        // completion callback run regardless.
        if (uiNormal != null && uiBoss != null)
        {
            DOTween.To((a) => { uiNormal.alpha = a; }, 0.0f, 1.0f, 0.5f);
            DOTween.To((a) => { uiBoss.alpha = a; }, 0.0f, 1.0f, 0.5f);
        }

        DOTween.To((a) => { widgetSelectLevel.alpha = a; }, 0.0f, 1.0f, 0.5f).OnComplete(() =>
        {
            UIPanel pan = transform.GetComponent<UIPanel>();
            if (pan != null)
            {
                pan.depth = 1;
            }

            UIParticleSystemControl ctl = transform.GetComponent<UIParticleSystemControl>();
            if (ctl != null)
            {
                ctl.GetUIParticleSystemTypeArray();
                ctl.SetOrder();
            }

            ISingleton<SelectLevelPanelMgr>.Instance().bAlphaAnim = false;

            ISingleton<NewbieGuideUIPanelMgr>.Instance().ShowNewbieGuideUIPanel();
        });
    }

    /// <summary>
    /// Reverses the opening: the mask is activated over the panel, particles are closed, and the
    /// widget and toggles fade from 1 to 0 in 0.5 s.
    /// </summary>
    void BookCloseAnimStart()
    {
        goMask.SetActive(true);
        UIParticleSystemControl ctl = transform.GetComponent<UIParticleSystemControl>();
        if (ctl != null)
        {
            ctl.CloseAllUIParticle();
        }

        DOTween.To((a) => { widgetSelectLevel.alpha = a; }, 1.0f, 0.0f, 0.5f);

        UISprite uiNormal = toggleNormal.GetComponent<UISprite>();
        UISprite uiBoss = toggleBoss.GetComponent<UISprite>();
        if (uiNormal != null && uiBoss != null)
        {
            DOTween.To((a) => { uiNormal.alpha = a; }, 1.0f, 0.0f, 0.5f);
            DOTween.To((a) => { uiBoss.alpha = a; }, 1.0f, 0.0f, 0.5f);
        }

        UIPanel pan = transform.GetComponent<UIPanel>();
        if (pan != null)
        {
            pan.depth = 1;
        }
    }

    /// <summary>
    /// Runs on changes to either toggle. Choosing normal restores _nCurrNormalChapterID; choosing
    /// boss sets chapter 0 and, if the newbie guide window is open, advances it one step.
    /// </summary>
    void OnToggleChange()
    {
        if (toggleNormal.value)
        {
            ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID = _nCurrNormalChapterID;
            GetData();CreateItem();
        }
        else if (toggleBoss.value)
        {
            ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID = 0;
            GetData();CreateItem();
            if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL))
            {
                // The next guide index is the current Index plus one.
                Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index + 1);
            }
        }

        // Background and title refresh even when neither toggle is on, using whatever chapter id
        // is current.
        RefreshBg(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
        RefreshTitle(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
    }

    void OnClickBtnSlideDragStart(GameObject go)
    {
        // Only the start position is recorded here; the direction is decided when the drag ends.
        _v2SlideStart = Input.mousePosition;
    }

    void OnClickBtnSlideDragEnd(GameObject go)
    {
        // Swipes are ignored in boss mode, which has no chapters to page through.
        if (ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID == 0)
            return;

        _v2SlideEnd = Input.mousePosition;

        // Only the horizontal sign matters. Positive x (drag right) steps back a chapter and
        // negative x steps forward; exactly zero keeps the chapter but still rebuilds the view.
        Vector2 SlideDir = _v2SlideEnd - _v2SlideStart;
        if (SlideDir.x > 0)
        {
            int nCurrChapterID = ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID;
            --nCurrChapterID;
            // Wraps to the last chapter: with MaxChapterID 5, a right swipe from chapter 1 gives
            // 0, which becomes 5.
            if (nCurrChapterID < 1)
                nCurrChapterID = ISingleton<UserInfoMgr>.Instance().MaxChapterID;
            ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID = nCurrChapterID;

            // Turning the effect off and on restarts it; the 180-degree Y rotation turns it round
            // for the backward page turn.
            goBookEffect.SetActive(false);
            goBookEffect.SetActive(true);
            goBookEffect.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else if (SlideDir.x < 0)
        {
            int nCurrChapterID = ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID;
            ++nCurrChapterID;
            // Wraps forward: chapter 5 of 5 becomes 6 and then 1.
            if (nCurrChapterID > ISingleton<UserInfoMgr>.Instance().MaxChapterID)
                nCurrChapterID = 1;
            ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID = nCurrChapterID;

            goBookEffect.SetActive(false);
            goBookEffect.SetActive(true);
            goBookEffect.transform.localEulerAngles = Vector3.zero;
        }
        // Stored so that a later toggle back from boss mode returns to the chapter this swipe
        // reached.
        _nCurrNormalChapterID = ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID;

        RefreshBg(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
        RefreshTitle(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
        GetData();CreateItem();
    }

    void RefreshBg(int nChapter)
    {
        // Ids outside the list leave the current background in place.
        if (nChapter < 0 || nChapter >= listTextureBg.Count)
            return;

        textureBg.mainTexture = listTextureBg[nChapter];
    }

    void RefreshTitle(int nChapter)
    {
        Dictionary<int, ChapterConfig> dictChapter = ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigDict();
        // An id with no chapter config keeps the previous title.
        if (dictChapter.ContainsKey(nChapter))
        {
            labTitle.text = dictChapter[nChapter].strName;
        }
    }

    void OnBackMainScene()
    {
        // The main panel is shown with its book animation while this panel fades out.
        ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnimWithBook(null);
        BookCloseAnimStart();
    }
    /// <summary>
    /// Unlocks levels fed by passed feeder levels. For each level in the normal list that has type
    /// kFeederMartix or kFeederDocking and has been passed, every value in its feeder dictionary is
    /// taken as a level id to open. Matching list items then get bCanPlay set, and the matching
    /// UserInfoMgr.LevelData entry gets its "canplay" field set to true. Collected ids not in the
    /// current list are not applied.
    /// </summary>
    private void openFeederLevel()
    {
        List<int> idArray = new List<int>();
        foreach (var item in _listSelectLevelItemInfo)
        {
            bool bPassed = ISingleton<UserInfoMgr>.Instance().GetLevelPassed(item.nLevelID);
                
            if (item.eType == LevelType.kFeederMartix || item.eType == LevelType.kFeederDocking)
            {
                if (bPassed)
                {
                    Dictionary<string, int> dictFeeder = ISingleton<SelectLevelConfigMgr>.Instance().GetFeederLevelDict(item.nLevelID);
                    if (dictFeeder != null)
                    {
                        foreach (KeyValuePair<string, int> feeder in dictFeeder)
                        {
                            // Keys are ignored; a duplicate id just repeats the same unlock.
                            idArray.Add(feeder.Value);
                        }
                    }
                }
            }
        }

        for (int i = 0; i < _listSelectLevelItemInfo.Count; i++)
        {
            for (int idx = 0; idx < idArray.Count; idx++)
            {
                if (idArray[idx] == _listSelectLevelItemInfo[i].nLevelID)
                {
                    JsonData levelDataTemp = ISingleton<UserInfoMgr>.Instance().LevelData;
                    // The progress entry is written back only when it already exists, but the item
                    // flag is set either way.
                    if (levelDataTemp.ContainsKey(idArray[idx].ToString()))
                    {
                        JsonData leveldata = levelDataTemp[idArray[idx].ToString()];
                        leveldata["canplay"] = true;
                        levelDataTemp[idArray[idx].ToString()] = leveldata;
                    }
                    _listSelectLevelItemInfo[i].bCanPlay = true;
                }
            }
        }
    }
}
