/*
 * Lets the player claim a free key when UserInfoMgr.CanGetFreeKey allows it, or otherwise buy one
 * for 20 diamonds. It shows a countdown to the next free key. The kKey countdown from TimesMgr
 * swaps the buttons: each tick shows the time left with the buy button, and the finish call hides
 * the countdown and restores the free button. Button and timer listeners are attached on enable
 * and removed on disable, behind a flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UW;
using GALNELOR;

public class BuyKeyPanel : BaseWindow {

    public UIButton btnClose;
    public UIButton btnGetKey;
    public UIButton btnBuyKey;   
    public UILabel labGetKeyCountDown;

    private bool _bInitListener = false;

    public UILabel labTitle;
    public UILabel labFreeGetKey;
    public UILabel labBtnFreeGetKey;

    //========================================================
    void Awake()
    {
        InitData();
    }
    void OnEnable()
    {
       
        // InitUI sets the buttons from CanGetFreeKey first; a countdown tick arriving later
        // overrides them.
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
        UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();

        // Exactly one of the two buttons is visible, chosen by CanGetFreeKey.
        btnBuyKey.gameObject.SetActive( !user.CanGetFreeKey) ;
        btnGetKey.gameObject.SetActive(user.CanGetFreeKey);

        // The countdown label stays hidden until a TimesMgr tick arrives.
        labGetKeyCountDown.gameObject.SetActive(false);

        labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("BuyKeyPanel_text1");
        labFreeGetKey.text = ISingleton<LocalizationMgr>.Instance().GetString("BuyKeyPanel_text2");        
        // The description and the button caption both use the "BuyKeyPanel_text2" string.
        labBtnFreeGetKey.text = ISingleton<LocalizationMgr>.Instance().GetString("BuyKeyPanel_text2"); 
    }

    private void AddListener()
    {
        if (_bInitListener)
            return;

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnGetKey, OnClickBtnGetKey , "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnBuyKey, OnClickBtnBuyKey, "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnClose, "effect_click_btn");   

        
        // A countdown already running when the panel opens updates the label from its next tick.
        TimesMgr.Instance ().AddEventCallback (CountDownType.kKey, OnKeyCountDown);
    }
    private void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnGetKey);
        UtilityFunction.RemoveButtonClickListener(btnBuyKey);
        UtilityFunction.RemoveButtonClickListener(btnClose);

        
        TimesMgr.Instance ().RemoveEventCallback (CountDownType.kKey, OnKeyCountDown);
    }
    //=========================================================================
    void OnClickBtnClose(GameObject go)
    {
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUYKEY_PANEL , true , true );
    }
    void OnClickBtnGetKey(GameObject go)    
    {
        UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();

        // A tap only counts while a free key is available. Clearing the flag first stops a second
        // tap from claiming again.
        if (user.CanGetFreeKey)
        {
            user.CanGetFreeKey = false;

            TimesMgr.Instance().AddEventCallback(CountDownType.kKey, OnKeyCountDown);
            // The buttons swap at once so the panel changes before the first countdown tick.
            btnGetKey.gameObject.SetActive(false);
            btnBuyKey.gameObject.SetActive(true);

            GetInfo getInfo = new GetInfo();
            getInfo.nNum = 1;
            getInfo.eType = GetPropType.kKey;

            List<GetInfo> getList = new List<GetInfo>();
            getList.Add(getInfo);

            ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);

           
        }
    }
    void OnClickBtnBuyKey(GameObject go)
    {

        UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();

        // The price is fixed at 20 diamonds. With 19 the diamond shop opens and nothing is
        // deducted; with 20 the balance drops to 0.
        if (user.Diamond < 20)
        {
            ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
        }
        else
        {
            user.Diamond -= 20;

            GetInfo getInfo = new GetInfo();
            getInfo.nNum = 1;
            getInfo.eType = GetPropType.kKey;

            List<GetInfo> getList = new List<GetInfo>();
            getList.Add(getInfo);

            ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);
           
          
        }
    }
    void OnKeyCountDown(TimesMgrItemInfo info, bool bFinish)
    {
        // bFinish marks the end of the countdown; otherwise info carries the time left.
        if (bFinish)
        {
            labGetKeyCountDown.gameObject.SetActive(false);
            labGetKeyCountDown.text = "00:00:00";

            btnGetKey.gameObject.SetActive(true);
            btnBuyKey.gameObject.SetActive(false);            
        }
        else
        {
            labGetKeyCountDown.gameObject.SetActive(true);
            // Shown in the colon format without days.
            labGetKeyCountDown.text = info.TimeToString(TimesFormatType.kColonNoDayAddZero);

            btnGetKey.gameObject.SetActive(false);
            btnBuyKey.gameObject.SetActive(true);
        }
    }
 
}
