/*
 * Runs one node on the level-select map. SetData stores a SelectLevelItemInfo and sets how the
 * node looks: side-level sprite and scale, boss marker, label font, star layout and earned stars,
 * and a bobbing "new" marker. It then redraws the path dots toward the levels that follow. A click
 * either spends one power and loads the level through GameControl, or opens the chapter's unlock
 * panel. Path dots are created under this item and kept in _listPathPoint until the next redraw
 * destroys them; dots that have not been animated yet appear one by one in coroutines, which also
 * record the path as shown in UserInfoMgr.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using GALNELOR;

/// <summary>
/// Plain data for one map node, passed to SelectLevelItem.SetData; nScore is read against nStarNum
/// to decide which star sprites are lit.
/// </summary>
public class SelectLevelItemInfo
{
	public int nLevelID;
	public int nChapterID;
	public LevelType eType;
	public bool bCanPlay;
	public int nScore;
	public string strLevelNum = string.Empty;
	public int nPosX;                //x位置
	public int nPosY;                //y位置
	public int nStarNum;        //应该显示几个星星
}

public class SelectLevelItem : MonoBehaviour 
{
	public UIButton btnSelectLevel;
    public UILabel labLevel;
    public UISprite sprFlag;
    public GameObject goBoss;
    public UIButton btnSlider;
    /// <summary>
    /// Entry 0 is used when the level can be played and entry 1 when it cannot, so the list needs
    /// at least two fonts.
    /// </summary>
    public List<UIFont> listFont;
    /// <summary>
    /// 最新关卡的new 动画
    /// </summary>
    public UISprite sprNew;
    /// <summary>
    /// 关卡星星界面
    /// </summary>
    public UISprite[] sprStarArray = new UISprite[3];
    /// <summary>
    /// Unearned star backgrounds, paired by index with sprStarArray; setStarActive shows and places
    /// both sprites of a pair together.
    /// </summary>
    public UISprite[] sprUnStarArray = new UISprite[3];

    /// <summary>
    /// Set by SetData and read by the click, star and path methods, so those assume SetData has
    /// already run.
    /// </summary>
    private SelectLevelItemInfo _itemInfo;
    /// <summary>
    /// True while the click and drag handlers are attached; it keeps OnEnable and OnDisable from
    /// adding or removing them twice.
    /// </summary>
    private bool _bInitListener = false;
    /// <summary>
    /// Dots created by PlayPathAnim for the current data; PlayLevelLines destroys and clears them
    /// before drawing again.
    /// </summary>
    private List<GameObject> _listPathPoint = new List<GameObject>();
    /// <summary>
    /// 选关连接点图片 - itemPoint的prefab
    /// </summary>
    public GameObject itemPoint;
    public UISprite sprFeederLevel;
    public GameObject goLevelNumBg;	//下部数字部分隐藏
	
    void Awake()
    {

    }

	void OnEnable () 
    {
        AddListener();
	}

    void OnDisable()
    {
        RemoveListener();
    }

	private void AddListener()
	{
		// A second OnEnable without an OnDisable in between returns here, so each handler is
		// attached once.
		if (_bInitListener)
		{
			return ;
		}

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnSelectLevel, OnClickBtnSelectLevel, "effect_select_level_btn");
        UIEventListener.Get(btnSlider.gameObject).onDragStart += OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlider.gameObject).onDragEnd += OnClickBtnSlideDragEnd;
	}

	private void RemoveListener()
	{
		// Nothing is removed unless AddListener ran, which keeps the -= calls paired with earlier
		// += calls.
		if (!_bInitListener)
		{
			return ;
		}

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnSelectLevel);
        UIEventListener.Get(btnSlider.gameObject).onDragStart -= OnClickBtnSlideDragStart;
        UIEventListener.Get(btnSlider.gameObject).onDragEnd -= OnClickBtnSlideDragEnd;
    }
    /// <summary>
    /// 点击关卡
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnSelectLevel(GameObject go)
    {
        UserInfoMgr userInfoMgr = ISingleton<UserInfoMgr>.Instance();
        // When GetChapterState is true for this chapter the level starts; chapter 2 takes the same
        // start path without that check; any other chapter shows the unlock panel instead.
        if (userInfoMgr.GetChapterState(_itemInfo.nChapterID))
        {
            // Zero or negative power opens the purchase panel and returns before any power is
            // spent or any level is loaded.
            if (ISingleton<UserInfoMgr>.Instance().Power <= 0)
            {
                ISingleton<BuyPowerPanelMgr>.Instance().ShowBuyPowerPanel();
                return;
            }
            // 战力减1
            ISingleton<UserInfoMgr>.Instance().Power -= 1;
            // 执行日志请求
            SDKController.GetSingleton().LostPowerDataEye("进入关卡", 1, ISingleton<UserInfoMgr>.Instance().Power);

            // The level loads first, then the main menu and level-select windows close.
            ISingleton<GameControl>.Instance().LoadLevel(_itemInfo.nChapterID, _itemInfo.nLevelID);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL, true, true);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL, true, true);
            //设置FeederLevel
            ISingleton<UserInfoMgr>.Instance().bCurFeederLevel = false;
            // bCurFeederLevel was just reset to false, so a flag left by an earlier side level
            // does not carry over; only kFeeder and kFeederDocking set it back to true.
            if (_itemInfo.eType == LevelType.kFeeder || _itemInfo.eType == LevelType.kFeederDocking)
            {
                ISingleton<UserInfoMgr>.Instance().bCurFeederLevel = true;
            }

            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL, true, true);
        }
        else if (_itemInfo.nChapterID == 2)
        {
            if (ISingleton<UserInfoMgr>.Instance().Power <= 0)
            {
                ISingleton<BuyPowerPanelMgr>.Instance().ShowBuyPowerPanel();
                return;
            }
            // 战力减1
            ISingleton<UserInfoMgr>.Instance().Power -= 1;
            // 执行日志请求
            SDKController.GetSingleton().LostPowerDataEye("进入关卡", 1, ISingleton<UserInfoMgr>.Instance().Power);

            ISingleton<GameControl>.Instance().LoadLevel(_itemInfo.nChapterID, _itemInfo.nLevelID);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL, true, true);
            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL, true, true);
            //设置FeederLevel
            ISingleton<UserInfoMgr>.Instance().bCurFeederLevel = false;
            if (_itemInfo.eType == LevelType.kFeeder || _itemInfo.eType == LevelType.kFeederDocking)
            {
                ISingleton<UserInfoMgr>.Instance().bCurFeederLevel = true;
            }

            ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL, true, true);
        }
        else
        {
            // If there is no config for the chapter, the click does nothing.
            ChapterConfig chapterConfig = ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigByCID(_itemInfo.nChapterID);
            if (chapterConfig != null)
            {
                string content = ISingleton<LocalizationMgr>.Instance().GetString("UnlockPanel_Content", chapterConfig.strName);
                ISingleton<UnlockPanelMgr>.Instance().ShowUnlockPanel(chapterConfig.nCID, content, chapterConfig.nNeedStar, chapterConfig.nNeedDiamond);
            }
        }
    }

    /// <summary>
    /// 设置关卡数据
    /// </summary>
    /// <param name="info"></param>
    public void SetData(SelectLevelItemInfo info)
    {
        // A null info is logged and ignored, and the node keeps whatever it showed before.
        if (info == null)
        {
            Logger.e("SelectLevelItem's setData's info is null");
            return;
        }
        this._itemInfo = info;

        // The defaults below are applied on every call, so a node that was last set up as a side
        // level gets its number background, label and full scale back.
        gameObject.SetActive(true);
        //默认设置
        sprFeederLevel.gameObject.SetActive(false);
        goLevelNumBg.SetActive(true);
        transform.localScale = Vector3.one;
        // Boss levels hide the number label; goBoss is shown for them below.
        labLevel.gameObject.SetActive(info.eType != LevelType.kBoss);

        if (info.eType == LevelType.kFeeder || info.eType == LevelType.kFeederDocking)
        {
            if (info.bCanPlay)
                sprFeederLevel.spriteName = "selectlevel_feeder_open";
            else
                sprFeederLevel.spriteName = "selectlevel_feeder_close";
            sprFeederLevel.gameObject.SetActive(true);
            goLevelNumBg.SetActive(false);
            labLevel.gameObject.SetActive(false);
            // Side-level nodes are drawn at 0.8 scale; the default above sets others back to one.
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
        

        goBoss.SetActive(info.eType == LevelType.kBoss);
        labLevel.bitmapFont = info.bCanPlay ? listFont[0] : listFont[1];
        labLevel.text = info.strLevelNum;
        // A disabled button is what stops locked levels from being clicked.
        btnSelectLevel.isEnabled = info.bCanPlay;
        //设置星星状态
        setStarActive(info.nStarNum);
        UpdateStarUI(info.nScore);

        bool bNewest = ISingleton<UserInfoMgr>.Instance().IsNewestLevel(info.nLevelID);
        // Killing the tween first stops a looping bob left from an earlier SetData, so only the
        // newest level keeps it.
        sprNew.transform.DOKill();
        sprNew.gameObject.SetActive(false);

        if (bNewest)
        {
            PlayNewLevelTween();
        }


        PlayLevelLines();
    }


    /// <summary>
    /// 根据关卡里面的道具数量，来设置显示几个星星
    /// </summary>
    /// <param name="nStarNum">有几个星星</param>
    private void setStarActive(int nStarNum)
    {
        // One star uses only the middle slot; two use the outer slots, flat at x ±15; three use
        // all slots with the outer ones tilted ±17 degrees. Any other count leaves the star
        // objects as they were.
        switch (nStarNum)
        {
            case 1:
                sprStarArray[1].gameObject.SetActive(true);
                sprUnStarArray[1].gameObject.SetActive(true);
                sprStarArray[0].gameObject.SetActive(false);
                sprUnStarArray[0].gameObject.SetActive(false);
                sprStarArray[2].gameObject.SetActive(false);
                sprUnStarArray[2].gameObject.SetActive(false);
                break;
            case 2:
                sprStarArray[1].gameObject.SetActive(false);
                sprUnStarArray[1].gameObject.SetActive(false);
                sprStarArray[0].gameObject.SetActive(true);
                sprUnStarArray[0].gameObject.SetActive(true);
                sprStarArray[2].gameObject.SetActive(true);
                sprUnStarArray[2].gameObject.SetActive(true);
                sprStarArray[0].transform.localPosition = new Vector3(-15f, 14f, 0);
                sprStarArray[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
                sprUnStarArray[0].transform.localPosition = new Vector3(-15f, 14f, 0);
                sprUnStarArray[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
                sprStarArray[2].transform.localPosition = new Vector3(15f, 14f, 0);
                sprStarArray[2].transform.localRotation = Quaternion.Euler(Vector3.zero);
                sprUnStarArray[2].transform.localPosition = new Vector3(15f, 14f, 0);
                sprUnStarArray[2].transform.localRotation = Quaternion.Euler(Vector3.zero);
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    sprStarArray[i].gameObject.SetActive(true);
                    sprUnStarArray[i].gameObject.SetActive(true);
                }
                sprStarArray[0].transform.localPosition = new Vector3(-31f, 14f, 0);
                sprStarArray[0].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -17f));
                sprUnStarArray[0].transform.localPosition = new Vector3(-31f, 14f, 0);
                sprUnStarArray[0].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -17f));
                sprStarArray[2].transform.localPosition = new Vector3(24f, 14f, 0);
                sprStarArray[2].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 17f));
                sprUnStarArray[2].transform.localPosition = new Vector3(24f, 14f, 0);
                sprUnStarArray[2].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 17f));
                break;
        }
    }

    //设置目前的分数
    private void UpdateStarUI(int nScore)
    {
        // With nStarNum 2, a score of 1 leaves both stars off and a score of 2 lights both. For
        // any other star count, the slots below nScore are lit, so a score of 2 lights slots 0 and
        // 1.
        if (_itemInfo.nStarNum == 1)
        {
            sprStarArray[1].gameObject.SetActive(nScore == 1);
        }
        else if (_itemInfo.nStarNum == 2)
        {
            sprStarArray[0].gameObject.SetActive(nScore == 2);
            sprStarArray[2].gameObject.SetActive(nScore == 2);
        }
        else
        {
            for (int i = 0; i < sprStarArray.Length; i++)
            {
                sprStarArray[i].gameObject.SetActive(i < nScore);
            }
        }
    }
    private void OnClickBtnSlideDragStart(GameObject go)
    {
        // Drag on the slider button is passed on as a Messenger broadcast for whatever listens to
        // it.
        Messenger.Broadcast<GameObject>(UIEventType.EN_UI_DRAG_START, go);
    }
    private void OnClickBtnSlideDragEnd(GameObject go)
    {
        Messenger.Broadcast<GameObject>(UIEventType.EN_UI_DRAG_END, go);
    }
    /// <summary>
    /// 最新关卡的new 动画
    /// </summary>
    void PlayNewLevelTween()
    {
        // Only these three level types show the marker; every other type keeps it hidden, as
        // SetData left it.
        if (_itemInfo.eType == LevelType.kNormal || _itemInfo.eType == LevelType.kFeederMartix || _itemInfo.eType == LevelType.kFeederDocking)
        {
            sprNew.gameObject.SetActive(true);
            // Moves to local Y 80 over one second and back, looping until DOKill in the next
            // SetData.
            sprNew.transform.DOLocalMoveY(80, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }
    void PlayLevelLines()
    {
        // Pending reveal coroutines are stopped before their dots are destroyed, so none of them
        // later touches a destroyed object.
        StopAllCoroutines();
        for (int i = 0; i < _listPathPoint.Count; i++)
            Destroy(_listPathPoint[i]);
        _listPathPoint.Clear();

        //当前的关卡
        int CurrLevelID = ISingleton<UserInfoMgr>.Instance().CurrLevelID;

        //下一关,如果是关卡最后一关，下一关是本身
        int NextLevelID = _itemInfo.nLevelID + 1;
        // Clamped to the chapter's last level; for example, with a maximum of 30, level 30 uses 30
        // as its "next" level.
        if (NextLevelID > ISingleton<UserInfoMgr>.Instance().GetMaxLevelIDByCID(_itemInfo.nChapterID))
        {
            NextLevelID = ISingleton<UserInfoMgr>.Instance().GetMaxLevelIDByCID(_itemInfo.nChapterID);
        }

        // Only the values, which are side-level IDs, are used; their order of enumeration sets the
        // path index nLevelIndex.
        Dictionary<string, int> dictFeederLevel = ISingleton<SelectLevelConfigMgr>.Instance().GetFeederLevelDict(_itemInfo.nLevelID);

        //如果本关已经过关
        if (ISingleton<UserInfoMgr>.Instance().GetLevelPassed(_itemInfo.nLevelID))
        {
            //如果下关可以打
            if (ISingleton<UserInfoMgr>.Instance().GetLevelCanPlay(NextLevelID))
            {
                Dictionary<int, List<LevelPathItemInfo>> list = ISingleton<LevelLinesConfig>.Instance().GetLevelLines(_itemInfo.nLevelID);
                foreach (KeyValuePair<int, List<LevelPathItemInfo>> kvp in list)
                {
                    if (kvp.Value == null || kvp.Value.Count == 0)
                        continue;

                    // The path animates only when this is the current level and UserInfoMgr has
                    // not yet recorded its lines; otherwise the dots appear at once.
                    PlayPathAnim(kvp.Value, CurrLevelID == _itemInfo.nLevelID && !ISingleton<UserInfoMgr>.Instance().GetLevelLines(_itemInfo.nLevelID));
                }
                // Returning here means the side-level loop below runs only when the next level
                // cannot be played.
                return;
            }
            else if (ISingleton<UserInfoMgr>.Instance().GetLevelPassed(NextLevelID))
            {
                //播放下一关到当前关的线
                List<LevelPathItemInfo> list = ISingleton<LevelLinesConfig>.Instance().GetLevelLines(_itemInfo.nLevelID, 0);
                // Path index 0 is the line toward the next level, shown without animation.
                if (list != null && list.Count != 0)
                {
                    PlayPathAnim(list, false);
                }
            }

            // Side-level paths are numbered from 1, after the main path at index 0.
            int nLevelIndex = 1;
            if (dictFeederLevel != null && dictFeederLevel.Count != 0)
            {
                foreach (KeyValuePair<string, int> kvp in dictFeederLevel)
                {
                    int nFeederLevelID = kvp.Value;

                    if (ISingleton<UserInfoMgr>.Instance().GetLevelCanPlay(nFeederLevelID))
                    {
                        //播放到引导层的线
                        List<LevelPathItemInfo> list = ISingleton<LevelLinesConfig>.Instance().GetLevelLines(_itemInfo.nLevelID, nLevelIndex);
                        if (list != null && list.Count != 0)
                        {
                            // This animates until the first dot's coroutine records the lines
                            // through SetLevelLines.
                            PlayPathAnim(list, !ISingleton<UserInfoMgr>.Instance().GetLevelLines(_itemInfo.nLevelID));
                        }
                    }
                    else if (ISingleton<UserInfoMgr>.Instance().GetLevelPassed(nFeederLevelID))
                    {
                        //播放到引导层的线
                        List<LevelPathItemInfo> list = ISingleton<LevelLinesConfig>.Instance().GetLevelLines(_itemInfo.nLevelID, nLevelIndex);
                        if (list != null && list.Count != 0)
                        {
                            PlayPathAnim(list, false);
                        }

                    }

                    // The index advances for every entry, including ones that drew nothing, so
                    // each side level keeps its own path index.
                    nLevelIndex++;
                }
            }

        }
    }

    /// <summary>
    /// Creates one itemPoint copy for each configured position, either visible at once or hidden
    /// and revealed by a timed coroutine when bPlay is true.
    /// </summary>
    void PlayPathAnim(List<LevelPathItemInfo> listPos, bool bPlay)
    {
        for (int i = 0; i < listPos.Count; i++)
        {
            LevelPathItemInfo info = listPos[i];

            // Each dot is parented to this item and put on its layer, so NGUI draws it with the
            // node. PlayLevelLines removes the dots of the previous SetData call first.
            GameObject go = GameObject.Instantiate(itemPoint);
            _listPathPoint.Add(go);

            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(info.px, info.py, info.pz);
            go.transform.localScale = Vector3.one;
            go.layer = gameObject.layer;

            if (bPlay)
            {
                go.SetActive(false);
                // The loop index sets the delay, so the dots appear in list order.
                StartCoroutine(onPathActive(go, i));
            }
            else
            {
                go.SetActive(true);
            }
        }
    }

    IEnumerator onPathActive(GameObject goPoint, int nIndex)
    {
        // The delay is 0.2 + 0.4 × index seconds: dot 0 appears at 0.2 s and dot 3 at 1.4 s.
        yield return new WaitForSeconds(0.2f + 0.4f * nIndex);
        goPoint.SetActive(true);
        // Every revealed dot records the lines as played, so later redraws of this level show the
        // dots immediately.
        ISingleton<UserInfoMgr>.Instance().SetLevelLines(_itemInfo.nLevelID);
    }
}
