/*
 * Runs the hero selection window. Three toggles pick a hero type and that type's heroes are listed
 * as items; choosing one shows its abilities, its price or unlock hint, its 3D model and a
 * matching viewport. Awake builds the per-hero viewport table and loads the heroes in use. Each
 * enable subscribes listeners, sets localized labels and rebuilds the hero data from config, which
 * CreateItem then reads for the active type. Selection arrives as a Messenger message carrying the
 * item, while Use and Buy arrive as parameterless messages, so the selected and in-use items live
 * in fields those handlers share.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SelectHeroPanel : BaseWindow
{

    // 选择英雄Toggle改变消息
    public const string EN_SELECT_HERO_TOGGLE_CHANGE = "SelectHeroToggleChange";

    public UIToggle toggleMelee;
    public UIToggle toggleSpell;
    public UIToggle toggleRemote;
    public GameObject goSelectHeroItem;
    public GameObject goSelectHeroGrid;
    public GameObject goSelectHeroAbilityGrid;
    public GameObject goSelectHeroAbilityItem;
    public UIScrollBar scrollbar;
    //已获得
    public UILabel labGot;
    //免费英雄不可用
    public UILabel labFreeTrial;
    //可用数量
    public UILabel labTips;
    public UILabel labPrice;

    public UIViewport viewport;
    public GameObject goHeroModelRoot;

    public List<GameObject> HeroModelList;
    public List<ParticleSystem> HeroPSList;
    public UIWidget widgetLeft;
    public UIWidget widgetRight;
    public GameObject goMask;

    // 已使用的英雄Item
    private SelectHeroItem _currUsingItem;
    // 选中的英雄Item
    private SelectHeroItem _currSelectedItem;

    /// <summary>
    /// Holds one hero ID per hero type, indexed by (int)SelectHeroType. InitData and every toggle
    /// change replace it with the in-use IDs from UserInfoMgr, and OnSelectHero overwrites the slot
    /// for the selected hero's type.
    /// </summary>
    private int[] _nSelectHeroIDArray = { 1001,1002,1003 };
    // 英雄类型下对应英雄数据集合
    private Dictionary<SelectHeroType, List<SelectHeroItemInfo>> _dictHero = new Dictionary<SelectHeroType, List<SelectHeroItemInfo>>();

    private EventDelegate _edToggleChange;

    // 当前界面英雄类型
    private SelectHeroType _eHeroType;

    private bool _bInitListener = false;

    /// <summary>
    /// Set once the melee toggle has advanced the newbie guide, so later melee selections while
    /// this component exists don't advance it again; the other two toggles have no such flag.
    /// </summary>
    private bool bOpenNewbieGuideWidget;

    /// <summary>
    /// Maps a hero ID to the viewport size and local position used to frame that hero's model; a
    /// hero without an entry keeps whatever the viewport was last set to.
    /// </summary>
    private Dictionary<int, SelectHeroModelViewport> _dictSelectHeroModelViewport = new Dictionary<int, SelectHeroModelViewport>();

    public UILabel labLeftTogMelee;
    public UILabel labLeftTogRemote;
    public UILabel labLeftTogSpell;
    public UILabel labModelFragmentT;

    #region 生命周期
    private void Awake()
    {
        InitData();
    }

    private void OnEnable()
    {
        AddListener();
        InitUI();
        GetData();
    }

    private void Start()
    {
        // Looks up a child named UI_Camera under the panel's parent, so the panel must sit beside
        // that camera in the hierarchy.
        viewport.sourceCamera = transform.parent.FindChild("UI_Camera").GetComponent<Camera>();
    }

    private void OnDisable()
    {
        RemoveListener();
    }
    #endregion

    private void InitData()
    {
        // All three toggles share this delegate; OnToggleChange reads each toggle's value to find
        // which one is active.
        _edToggleChange = new EventDelegate(OnToggleChange);
        _nSelectHeroIDArray = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();

        //添加每个英雄模型对应的Viewport的size 和 position
        _dictSelectHeroModelViewport.Add(1001, new SelectHeroModelViewport(220, new Vector3(199f, -800f, -1000f)));
        _dictSelectHeroModelViewport.Add(1002, new SelectHeroModelViewport(220, new Vector3(199f, -810f, -1000f)));
        _dictSelectHeroModelViewport.Add(1003, new SelectHeroModelViewport(200, new Vector3(199f, -815f, -1000f)));
        _dictSelectHeroModelViewport.Add(1004, new SelectHeroModelViewport(260, new Vector3(199f, -800f, -1000f)));
        _dictSelectHeroModelViewport.Add(1005, new SelectHeroModelViewport(200, new Vector3(199f, -825f, -1000f)));
        _dictSelectHeroModelViewport.Add(1006, new SelectHeroModelViewport(240, new Vector3(199f, -800f, -1000f)));
    }

    /// <summary>
    /// The flag pairs each subscription here with a removal in RemoveListener, so re-enabling the
    /// panel does not add duplicate Messenger or toggle handlers.
    /// </summary>
    private void AddListener()
    {
        if (_bInitListener)
            return;
        _bInitListener = true;
        Messenger.AddListener<SelectHeroItem>(OnSelectHero, EN_SELECT_HERO_TOGGLE_CHANGE);
        Messenger.AddListener(OnClickBtnBuy, UIEventType.EN_UI_SELECTHERO_BUY);
        Messenger.AddListener(OnClickBtnUse, UIEventType.EN_UI_SELECTHERO_USE);
        Messenger.AddListener(OnBackMainScene,UIEventType.EN_UI_BACK_MAINSCENE);
        Messenger.AddListener(OnShowAnimEnd, GALNELOR.AnimatorEventModule.OnShowAnimEnd);

        EventDelegate.Add(toggleMelee.onChange, _edToggleChange);
        EventDelegate.Add(toggleSpell.onChange, _edToggleChange);
        EventDelegate.Add(toggleRemote.onChange, _edToggleChange);
        Messenger.AddListener<bool>(RefreshItem, UIEventType.EN_UI_REFREASH_HERO_GET);
        UtilityFunction.AddToggleClickListener(toggleMelee, null, "effect_click_btn");
        UtilityFunction.AddToggleClickListener(toggleSpell, null, "effect_click_btn");
        UtilityFunction.AddToggleClickListener(toggleRemote, null, "effect_click_btn");
    }

    private void RemoveListener()
    {
        if (!_bInitListener)
            return;
        _bInitListener = false;
        Messenger.RemoveListener<SelectHeroItem>(OnSelectHero, EN_SELECT_HERO_TOGGLE_CHANGE);
        Messenger.RemoveListener(OnClickBtnUse, UIEventType.EN_UI_SELECTHERO_USE);
        Messenger.RemoveListener(OnClickBtnBuy, UIEventType.EN_UI_SELECTHERO_BUY);
        Messenger.RemoveListener(OnBackMainScene,UIEventType.EN_UI_BACK_MAINSCENE);
        Messenger.RemoveListener(OnShowAnimEnd, GALNELOR.AnimatorEventModule.OnShowAnimEnd);
        EventDelegate.Remove(toggleMelee.onChange, _edToggleChange);
        EventDelegate.Remove(toggleSpell.onChange, _edToggleChange);
        EventDelegate.Remove(toggleRemote.onChange, _edToggleChange);
        Messenger.RemoveListener<bool>(RefreshItem, UIEventType.EN_UI_REFREASH_HERO_GET);
        UtilityFunction.RemoveToggleClickListener(toggleMelee);
        UtilityFunction.RemoveToggleClickListener(toggleSpell);
        UtilityFunction.RemoveToggleClickListener(toggleRemote);
    }

    private void InitUI()
    {
        labLeftTogMelee.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_LeftTog1");
        labLeftTogRemote.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_LeftTog2");
        labLeftTogSpell.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_LeftTog3");
        // English text gets smaller fixed font sizes, 30 for the toggles and 25 for the tip; in
        // other languages the sizes are left unchanged.
        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
        {
            labLeftTogMelee.fontSize = 30;
            labLeftTogRemote.fontSize = 30;
            labLeftTogSpell.fontSize = 30;
            labTips.fontSize = 25;
        }

        labModelFragmentT.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_ModelFragment");
        labGot.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_HeroPanel_text1");
        labFreeTrial.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_HeroPanel_text2");
    }

    /// <summary>
    /// Rebuilds the hero data on each enable so that ownership and ability upgrades match the
    /// current save. It loops over type values 0 to 2, fetches that type's hero configs and copies
    /// each one into a SelectHeroItemInfo along with its ability list.
    /// </summary>
    private void GetData()
    {
        _dictHero.Clear();
        for (int i = 0; i < 3; i++)
        {
            _dictHero.Add((SelectHeroType)i,new List<SelectHeroItemInfo>());
            List<SelectHeroItemInfo> listSelectHeroItemInfo = _dictHero[(SelectHeroType)i];

            List<SelectHeroConfig> listConfig = ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByType((SelectHeroType)i);
            for (int j = 0; j < listConfig.Count; j++)
            {
                SelectHeroItemInfo info = new SelectHeroItemInfo();
                SelectHeroConfig config = listConfig[j];
                info.strHeroName = config.strHeroName;
                info.strHeroIcon = config.strHeroIcon;
                info.nHeroID = config.nHeroID;
                info.eHeroType = config.eHeroType;
                info.nPrice = config.nPrice;
                info.strHeroNameSprite = config.strHeroNameSprite;
                // A hero counts as locked when its config lacks either the name sprite or the icon
                // name.
                info.bLock = string.IsNullOrEmpty(config.strHeroNameSprite) || string.IsNullOrEmpty(config.strHeroIcon);
                info.listSelectHeroAbilityItemInfo = new List<SelectHeroAbilityItemInfo>();
                List<HeroAbilityConfig> listConfigAbility = ISingleton<HeroAbilityConfigMgr>.Instance().GetHeroAbilityConfigByHeroID(info.nHeroID);
                for (int k = 0; k < listConfigAbility.Count; k++)
                {
                    HeroAbilityConfig configAbility = listConfigAbility[k];
                    SelectHeroAbilityItemInfo itemInfo = new SelectHeroAbilityItemInfo();
                    itemInfo.nAbilityID = configAbility.nID;
                    // Abilities that don't need buying are always available; for the others,
                    // availability follows the saved upgrade state for that ability ID.
                    itemInfo.bCan = configAbility.bNeedBuy ? ISingleton<UserInfoMgr>.Instance().GetUpgradeAbility(configAbility.nID) : true;
                    itemInfo.strDetail = configAbility.strAbilityDetail;
                    info.listSelectHeroAbilityItemInfo.Add(itemInfo);
                }
                listSelectHeroItemInfo.Add(info);
            }
        }
    }

    /// <summary>
    /// 刷新英雄使用
    /// </summary>
    private void RefreshItem(bool bSelect)
    {
        // Runs on the hero-obtained event; with no hero selected yet there is no label or button
        // to refresh, so it does nothing.
        if (_currSelectedItem)
        {
            ShowFragmentNum();
            _currSelectedItem.RefreshButton(bSelect);
        }
    }

    /// <summary>
    /// 创建英雄Item
    /// </summary>
    private void CreateItem()
    {
        // Clears the previous type's items, then adds one item per hero of _eHeroType. The hero
        // whose ID matches its type's slot in _nSelectHeroIDArray is flagged as in use and kept as
        // _currUsingItem. The scrollbar goes back to 0 and the table is told to re-lay out its new
        // children.
        NGUITools.DestroyChildren(goSelectHeroGrid.transform);

        List<SelectHeroItemInfo> listInfo = _dictHero[_eHeroType];
        for (int i = 0; i < listInfo.Count; i++)
        {
            GameObject go = NGUITools.AddChild(goSelectHeroGrid, goSelectHeroItem);
            go.name = "H_" + listInfo[i].nHeroID;
            SelectHeroItem item = go.GetComponent<SelectHeroItem>();
            item.SetData(listInfo[i], listInfo[i].nHeroID == _nSelectHeroIDArray[(int)listInfo[i].eHeroType]);
            if (listInfo[i].nHeroID == _nSelectHeroIDArray[(int)listInfo[i].eHeroType])
            {
                _currUsingItem = item;
            }
        }
        UITable table = goSelectHeroGrid.GetComponent<UITable>();
        scrollbar.value = 0;
        table.repositionNow = true;
    }

    /// <summary>
    /// 创建英雄对应技能的item
    /// </summary>
    private void CreateHeroAbilityItem(SelectHeroItemInfo selectHeroItemInfo)
    {
        // Replaces the ability list with one item per ability of the given hero, then has the
        // table re-lay them out.
        List<SelectHeroAbilityItemInfo> listItemInfo = selectHeroItemInfo.listSelectHeroAbilityItemInfo;
        NGUITools.DestroyChildren(goSelectHeroAbilityGrid.transform);

        for (int i = 0; i < listItemInfo.Count; i++)
        {
            SelectHeroAbilityItemInfo itemInfo = listItemInfo[i];
            GameObject go = NGUITools.AddChild(goSelectHeroAbilityGrid, goSelectHeroAbilityItem);
            SelectHeroAbilityItem item = go.GetComponent<SelectHeroAbilityItem>();
            item.SetData(itemInfo);
        }
        UITable table = goSelectHeroAbilityGrid.GetComponent<UITable>();
        table.repositionNow = true;
    }

    #region EventListener
    /// <summary>
    /// 选中英雄
    /// </summary>
    /// <param name="selectHeroItem"></param>
    private void OnSelectHero(SelectHeroItem selectHeroItem)
    {
        if (selectHeroItem == null)
        {
            Logger.e("SelectHeroPanel's onSelectHero's selectHeroItem is null");
            return;
        }
        _currSelectedItem = selectHeroItem;

        SelectHeroItemInfo itemInfo = selectHeroItem.GetItemInfo();
        // Writing the chosen ID into its type's slot means a later Use saves this choice together
        // with the current choices for the other two types.
        _nSelectHeroIDArray[(int)itemInfo.eHeroType] = itemInfo.nHeroID;
        CreateHeroAbilityItem(itemInfo);
        ShowFragmentNum();
        ShowHeroModel(_currSelectedItem.GetItemInfo().nHeroID);
        if (_dictSelectHeroModelViewport.ContainsKey(selectHeroItem.GetItemInfo().nHeroID))
        {
            SelectHeroModelViewport viewportOption = _dictSelectHeroModelViewport[selectHeroItem.GetItemInfo().nHeroID];
            viewport.fullSize = viewportOption.fSize;
            viewport.transform.localPosition = viewportOption.v3Postion;
        }
    }

    /// <summary>
    /// 改变点击类型
    /// </summary>
    private void OnToggleChange()
    {
        // UIToggle raises onChange for the toggle turning off as well as the one turning on, so
        // each call works from whichever toggle is now on. Each branch reloads the in-use hero IDs
        // before rebuilding the list for its type.
        if (toggleMelee.value)
        {
            _nSelectHeroIDArray = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();
            _eHeroType = SelectHeroType.kMelee;
            CreateItem();
			// While the newbie guide window is open, melee advances it with the current step
			// index, and only once; spell and remote send the index plus one on every switch.
			if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL) && !bOpenNewbieGuideWidget)
             {
				Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index);
				bOpenNewbieGuideWidget = true;
			}
        }
        else if (toggleSpell.value)
        {
            _nSelectHeroIDArray = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();
            _eHeroType = SelectHeroType.kSpell;
            CreateItem();
			if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL)) {
				Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index+1);
			}
        }
        else if (toggleRemote.value)
        {
            _nSelectHeroIDArray = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();
            _eHeroType = SelectHeroType.kRemote;
            CreateItem();
			if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL)) {
				Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index+1);
			}
        }
    }

    /// <summary>
    /// 点击使用按钮
    /// </summary>
    private void OnClickBtnUse()
    {
        // Does nothing when no hero is selected or the selected hero is already in use. Otherwise
        // it moves the in-use flag to the selected item and saves the whole per-type ID array.
        if (_currSelectedItem != null)
        {
            if (_currUsingItem == null)
            {
                _currSelectedItem.SetUsingFlag(true);
                _currUsingItem = _currSelectedItem;
                ISingleton<UserInfoMgr>.Instance().SetUsingHeroArray(_nSelectHeroIDArray);
            }
            else if (_currUsingItem.GetItemInfo().nHeroID != _currSelectedItem.GetItemInfo().nHeroID)
            {
                _currUsingItem.SetUsingFlag(false);
                _currSelectedItem.SetUsingFlag(true);
                _currUsingItem = _currSelectedItem;
                ISingleton<UserInfoMgr>.Instance().SetUsingHeroArray(_nSelectHeroIDArray);
            }
        }
    }

    private void OnClickBtnBuy()
    {
        ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_SHOP_PANEL, true, false, true, true);
    }

    private void Refresh()
    {
        GetData();
        CreateItem();
    }
    #endregion

    /// <summary>
    /// Chooses what the area under the selected hero shows: an unlock tip, the owned label or a
    /// price, and each branch leaves exactly one of the three active. The checks run in order, so
    /// 1002 and 1003 show their level tip until level 1 or level 2 is passed, even when owned.
    /// Heroes 1010, 1009 and 1005 show their tip only while not owned and while their own condition
    /// is unmet. It dereferences _currSelectedItem, so it needs a selection.
    /// </summary>
    private void ShowFragmentNum()
    {
        int nHeroID = _currSelectedItem.GetItemInfo().nHeroID;
        int nPrice = _currSelectedItem.GetItemInfo().nPrice;
        bool bHeroUnlock = ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(nHeroID).bGet;

        // 英雄-紫罗兰的处理
        if (nHeroID == 1002 && !ISingleton<UserInfoMgr>.Instance().GetLevelPassed(1))
        {
            labTips.gameObject.SetActive(true);
            labGot.gameObject.SetActive(false);
            labPrice.gameObject.SetActive(false);
            labTips.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_Unlock_1");
        }
        // 英雄-疾风的处理
        else if (nHeroID == 1003 && !ISingleton<UserInfoMgr>.Instance().GetLevelPassed(2))
        {
            labTips.gameObject.SetActive(true);
            labGot.gameObject.SetActive(false);
            labPrice.gameObject.SetActive(false);
            labTips.text = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroPanel_Unlock_2");
        }
        else if (nHeroID == 1010 && !bHeroUnlock && ISingleton<UserInfoMgr>.Instance().getHeroOwnCount() < 7)
        {
            labTips.gameObject.SetActive(true);
            labGot.gameObject.SetActive(false);
            labPrice.gameObject.SetActive(false);
            labTips.text = "收集7个英雄可解锁";
        }
        else if (nHeroID == 1009 && !bHeroUnlock && ISingleton<UserInfoMgr>.Instance().nRechargeTotal < 18)
        {
            labTips.gameObject.SetActive(true);
            labGot.gameObject.SetActive(false);
            labPrice.gameObject.SetActive(false);
            labTips.text = "消费18元可获取";
            if (SDKController.GetSingleton().bEnableBaiduSDK)
            {
                labTips.text = "首次买小箱钻石获取";
            }

        }
        else if (nHeroID == 1005 && !bHeroUnlock)
        {
            labTips.gameObject.SetActive(true);
            labGot.gameObject.SetActive(false);
            labPrice.gameObject.SetActive(false);
            labTips.text = "次日登录领取";
        }
        else if (bHeroUnlock)
        {
            labTips.gameObject.SetActive(false);
            labGot.gameObject.SetActive(true);
            labPrice.gameObject.SetActive(false);
        }
        else
        {
            labTips.gameObject.SetActive(false);
            labGot.gameObject.SetActive(false);
            labPrice.gameObject.SetActive(true);
            // By default the diamond icon is shown and the label sits at x 6. Heroes 1007, 1008
            // and 1012 instead hide the icon, add a currency suffix and move to x 25, and they
            // show 0 when the SDK flag is set.
            labPrice.text = "[b]" + nPrice + "[-]";
            labPrice.transform.FindChild("sprDiamond").gameObject.SetActive(true);
            labPrice.transform.localPosition = new Vector3(6, -125, 0);
            if (nHeroID == 1007 || nHeroID == 1008 || nHeroID == 1012)
            {
                labPrice.text = "[b]" + nPrice + "元[-]";
                if (SDKController.GetSingleton().bEnableBaiduSDK)
                {
                    labPrice.text = "[b]0元[-]";
                }
                labPrice.transform.FindChild("sprDiamond").gameObject.SetActive(false);
                labPrice.transform.localPosition = new Vector3(25, -125, 0);

            }
        }
    }

    private void ShowHeroModel(int nHeroID)
    {
        // Hero IDs map to list slots by their offset from 1001, so 1004 shows HeroModelList[3].
        // Every model is hidden first, so an ID outside the list leaves none visible.
        int nIndex = nHeroID - 1001;

        for (int i = 0; i < HeroModelList.Count; i++)
        {
            HeroModelList[i].gameObject.SetActive(false);
        }
        if (nIndex < 0 || nIndex >= HeroModelList.Count)
            return;
        HeroModelList[nIndex].SetActive(true);
    }

    /// <summary>
    /// Shows the mask, closes the UI particles, fades both page widgets from alpha 1 to 0 over 0.5
    /// seconds, hides the hero model root and sets the panel depth to 1.
    /// </summary>
    void BookCloseAnimStart()
    {
        goMask.SetActive(true);
        UIParticleSystemControl particleControl = this.transform.GetComponent<UIParticleSystemControl>();
        if (particleControl != null)
        {
            particleControl.CloseAllUIParticle();
        }
        DOTween.To((float a) =>
        {
            widgetLeft.alpha = a;
        }, 1f, 0f, 0.5f);
        DOTween.To((float a) =>
        {
            widgetRight.alpha = a;
        }, 1f, 0f, 0.5f);
        goHeroModelRoot.SetActive(false);
        UIPanel uiPanel = this.transform.GetComponent<UIPanel>();
        if (uiPanel!=null)
        {
            uiPanel.depth = 1;
        }
    }

    void OnBackMainScene()
    {
        // The main scene panel's show animation is started first, then this panel's close
        // animation begins.
        ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnimWithBook(null);
        BookCloseAnimStart();
    }

    void OnShowAnimEnd()
    {
        if (_currSelectedItem == null)
            return;
        // Plays the selected hero's particle effect once the show animation ends, using the same
        // offset from 1001 as ShowHeroModel; an empty or out-of-range slot is skipped.
        int nIndex = _currSelectedItem.GetItemInfo().nHeroID - 1001;
        if (nIndex < 0 || nIndex >= HeroPSList.Count)
            return;
        
        if (HeroPSList[nIndex] != null)
        {
            HeroPSList[nIndex].Play();
        }
    }
}

/// <summary>
/// Viewport framing for one hero model; the parameterless constructor gives size 320 at the origin.
/// </summary>
public class SelectHeroModelViewport
{
    public float fSize = 320;
    public Vector3 v3Postion = Vector3.zero;

    public SelectHeroModelViewport()
    {
        fSize = 320;
        v3Postion = Vector3.zero;
    }
    public SelectHeroModelViewport(float fSize, Vector3 v3Postion)
    {
        this.fSize = fSize;
        this.v3Postion = v3Postion;
    }
}
