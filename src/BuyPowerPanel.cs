/*
 * Sells a fixed bundle of ten power for sixty diamonds and opens the diamond shop when the balance
 * is short. It also offers an ad worth one power when TGSDK says one can be shown. A tap on the ad
 * button disables it and asks TGSDKManager to play the ad. The Messenger event
 * EN_ON_AD_SHOW_COMPLETE then reaches OnAdShowComplete, which enables the button again and shows
 * the grant. Listeners exist only between OnEnable and OnDisable, behind a flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UW;
using GALNELOR;

public class BuyPowerPanel : BaseWindow {

    public UIButton btnClose;
    public UIButton btnBuy;   
    public UIButton btnAd;    

    private bool _bInitListener = false;

    public UILabel labTitle;

    private const string AdSceneId = "YOUR_POWER_AD_SCENE_ID";

    //========================================================
    void Awake()
    {
        InitData();
    }
    void OnEnable()
    {
        InitUI();
        AddListener();
    }
    void OnDisable()
    {
        RemoveListener();
    }
    //===============================================================
    private void InitData()
    {
    }

    private void InitUI()
    {
        labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("BuyPowerPanel_title");
        // Reset on every opening, so a tap from an earlier opening does not leave the button
        // disabled.
        btnAd.isEnabled = true;
        // Visibility is decided once per opening from TGSDK's current answer.
        if (Together.TGSDK.CouldShowAd(AdSceneId))
        {
            btnAd.gameObject.SetActive(true);
        }
        else
        {
            btnAd.gameObject.SetActive(false);
        }

        if (MonoSingleton<SDKController>.GetSingleton().bEnableYomobAd)
        {
            ISingleton<TGSDKManager>.Instance().ShowAdScene(AdSceneId);
        }

    }

    private void AddListener()
    {
        if (_bInitListener)
            return;

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnBuy, OnClickBtnBuyPower, "effect_click_btn");        
        UtilityFunction.AddButtonClickListener(btnAd, OnClickBtnAd, "effect_click_btn");       
        UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnClose, "effect_click_btn");

        Messenger.AddListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);    
    }
    private void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnBuy);    
        UtilityFunction.RemoveButtonClickListener(btnAd);         
        UtilityFunction.RemoveButtonClickListener(btnClose);

        Messenger.RemoveListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);  
    }
    //=========================================================================
    void OnClickBtnClose(GameObject go)
    {
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUYPOWER_PANEL , true , true );
    }
    void OnClickBtnBuyPower(GameObject go)        	
    {
        UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();

        // With 59 diamonds the diamond shop opens; with 60 the balance drops to 0 and 10 power is
        // shown.
        if (user.Diamond < 60)
        {
            //打开购买钻石对话框
            ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();           
        }
        else
        {
            user.Diamond -= 60;

            GetInfo getInfo = new GetInfo();
            getInfo.nNum = 10;
            getInfo.eType = GetPropType.kPower;

            List<GetInfo> getList = new List<GetInfo>();
            getList.Add(getInfo);

            ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);

            MonoSingleton<SDKController>.GetSingleton().GainPowerDataEye("购买体力", getInfo.nNum, ISingleton<UserInfoMgr>.Instance().Power);
        }

        // Recorded on every tap, whether the purchase went through or the diamond shop opened.
        MonoSingleton<SDKController>.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickAddPower, string.Empty);
    }
    void OnClickBtnAd(GameObject go)     	
    {
        // Stays disabled until the ad completion event arrives, so repeated taps cannot request
        // more ads.
        btnAd.isEnabled = false;
        if (MonoSingleton<SDKController>.GetSingleton().bEnableYomobAd)
        {  

            ISingleton<TGSDKManager>.Instance().ShowAd(AdSceneId);
        }      
    }
    void OnAdShowComplete()
    {
        // Turned back on here, at the end of the ad flow.
        btnAd.isEnabled = true;

        GetInfo getInfo = new GetInfo();
        getInfo.nNum = 1;
        getInfo.eType = GetPropType.kPower;

        List<GetInfo> getList = new List<GetInfo>();
        getList.Add(getInfo);

        ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);
    }
}
