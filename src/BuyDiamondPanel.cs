/*
 * Shows the diamond shop window. Each enable rebuilds one BuyDiamondItem per config entry under
 * the grid and resets the scroll. It also shows the ad button only when TGSDK reports an ad ready.
 * Previous and Next move the scrollbar by a tenth. A finished ad reaches OnAdShowComplete through
 * the Messenger event EN_ON_AD_SHOW_COMPLETE and shows a one-diamond grant. Listeners exist only
 * between OnEnable and OnDisable, so the ad reward is heard only while the window is active.
 */
using UnityEngine;
using System.Collections.Generic;
using GALNELOR;

public class BuyDiamondPanel : BaseWindow {

    public UIButton btnClose;
    public UIButton btnPrevious;
    public UIButton btnNext;
    public UIButton btnAd;

    public GameObject goGrid;
    public GameObject goItem;
    public UIScrollView scrollView;
    public UIScrollBar scrollbar;


    private bool _bInitListener = false;

    public UILabel labTitle;

    private const string AdSceneId = "YOUR_DIAMOND_AD_SCENE_ID";

    //========================================================
    void Awake()
    {
        InitData();
    }
    void Start()
    {
        UIPanel panel = base.transform.GetComponent<UIPanel>();

        if (panel != null)
        {
            // Puts the scroll view's panel one depth above this window's panel so the items draw
            // on top; skipped when this object has no UIPanel.
            scrollView.panel.depth = panel.depth + 1;
        }

        labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_title");        
    }
    void OnEnable()
    {
        AddListener();
        // GetData runs on every enable, so the list always reflects the current config.
        GetData();

        InitUI();

        if (MonoSingleton<SDKController>.GetSingleton().bEnableYomobAd)
        {
            // Uses the same scene id that CouldShowAd and ShowAd use.
            ISingleton<TGSDKManager>.Instance().ShowAdScene(AdSceneId);
        }
        
    }
    void OnDisable()
    {
        RemoveListener();
    }
    //===========================================================================
    private void InitUI()
    {
        // Checked once per enable; a hidden button stays hidden until the window is enabled again.
        if (Together.TGSDK.CouldShowAd(AdSceneId))
        {
            btnAd.gameObject.SetActive(true);
        }
        else
        {
            btnAd.gameObject.SetActive(false);
        }
    }
    private void InitData()
    {
    }
    private void AddListener()
    {
        if (_bInitListener)
            return;

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnClose, OnClickClose , "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnPrevious, OnClickPrevious, "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnNext, OnClickNext, "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnAd, OnClickBtnAd, "effect_click_btn");    
        
        Messenger.AddListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);
    }
    private void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnClose);
        UtilityFunction.RemoveButtonClickListener(btnPrevious);
        UtilityFunction.RemoveButtonClickListener(btnNext);
        UtilityFunction.RemoveButtonClickListener(btnAd);

        Messenger.RemoveListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);   
    }
    //==================================================================
    private void GetData()
    {
        // Re-enabled here because a tap on the ad button disables it, and OnAdShowComplete in this
        // class does not turn it back on.
        btnAd.isEnabled = true;

        // Old items are destroyed first so they do not pile up across openings.
        NGUITools.DestroyChildren(goGrid.transform);
        Dictionary<int, BuyDiamondConfig> dict = ISingleton<BuyDiamondConfigMgr>.Instance().GetBuyDiamondConfigDict();      

        foreach (KeyValuePair<int, BuyDiamondConfig> config in dict)
        {
            BuyDiamondConfig bdc = config.Value;
            // Null config entries are skipped, so the list can be shorter than the dictionary.
            if (null == bdc)
            {
                continue;
            }

            // Each item gets its own BuyDiamondItemInfo copied field by field from the config.
            BuyDiamondItemInfo item = new BuyDiamondItemInfo();
            item.nID = bdc.nID;
            item.nGive = bdc.nGive;
            item.nCost = bdc.nCost;
            item.nNum = bdc.nNum;
            item.strImage = bdc.strImage;
            item.fGivePercent = bdc.fGivePercent; 

            // Each copy of goItem is parented under goGrid; its SetData then switches it on.
            GameObject objItem = NGUITools.AddChild(goGrid, goItem);
            if (null != objItem)
            {
                BuyDiamondItem cmpItem = objItem.GetComponent<BuyDiamondItem>();
                if (null != cmpItem)
                {
                    cmpItem.SetData(item);
                }
            }
        }
        // Returns the scrollbar to its start value; repositionNow asks the UIGrid to lay out the
        // new children.
        scrollbar.value = 0.0f;
        goGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    //===============================================================
    void OnClickClose(GameObject go)
    {
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL , true , true );
    }
    void OnClickPrevious(GameObject go)
    {
        // Steps of 0.1, so ten taps span the whole 0 to 1 range.
        scrollbar.value -= 0.1f;
    }
    void OnClickNext(GameObject go)
    {
        scrollbar.value += 0.1f;
    }
    void OnClickBtnAd(GameObject go)
    {
        // Disabled at once so further taps cannot request another ad; GetData turns it back on at
        // the next enable.
        btnAd.isEnabled = false;
        if (MonoSingleton<SDKController>.GetSingleton().bEnableYomobAd)
        {        
            ISingleton<TGSDKManager>.Instance().ShowAd(AdSceneId);
        }
    }
    void OnAdShowComplete()
    {
        GetInfo getInfo = new GetInfo();
        // A finished ad grants exactly one diamond.
        getInfo.nNum = 1;
        getInfo.eType = GetPropType.kDiamond;

        List<GetInfo> getList = new List<GetInfo>();
        getList.Add(getInfo);

        ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);

        MonoSingleton<SDKController>.GetSingleton().GainDiamondDataEye("观看广告", getInfo.nNum, ISingleton<UserInfoMgr>.Instance().Diamond);       
    }
}
