/*
 * Drives one diamond-pack entry in the shop list. SetData stores the pack and fills the labels,
 * and a tap on buy opens a confirm panel. The confirm callback hands the purchase to the first
 * payment SDK flag set on SDKController and passes PayCompleteHandleEvent as the completion
 * callback. The stored _itemInfo is read by every later step, so SetData must run before the
 * button is used. The click listener is attached on enable and detached on disable, behind a flag
 * so each happens once per cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using GALNELOR;

public class BuyDiamondItem : MonoBehaviour , PayInterface {
    public UISprite sprImage;
    public UILabel labNum;
    public UILabel labBuy;
    public UILabel labGivePercent;
    public UILabel labTitle;
    public UIButton btnBuy;
    public UISprite sprTips;

    /// <summary>
    /// Only changes which click statistic is recorded after a purchase attempt: ClickBuyDiamond
    /// when true, ClickAddDiamond when false.
    /// </summary>
    public bool bInShop = true;
        
    private BuyDiamondItemInfo _itemInfo;       
    private bool _bInitListener = false;
    private PayItemInfo PayInfo_;
    //=================================================================================
    void Awake()
    {
        InitData();
    }
    void OnEnable()
    {
        AddListener();
    }
    void OnDisable()
    {
        RemoveListener();
    }
    //=========================================================================
    private void InitData()
    {
    }
    private void AddListener()
    {
        // The flag makes repeated OnEnable calls add the handler once; RemoveListener clears it so
        // the next enable adds it again.
        if (_bInitListener)
            return;

        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnBuy, OnClickBuy , "effect_click_btn");       	
    }
    private void RemoveListener()
    {
        if (!_bInitListener)
            return;

        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnBuy);
    }
    //===========================================================================
    void OnClickBuy(GameObject go)
    {
        // The title is entry nID-1 of the comma-separated localized "ShopPanel_Diamond" string, so
        // nID 3 picks the third entry; an nID of 0 or above the entry count throws
        // IndexOutOfRangeException.
        ISingleton<BuyConfirmPanelMgr>.Instance().ShowBuyConfirmPanel(
            2,
            _itemInfo.nCost, 
            ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_Diamond").Split(',')[_itemInfo.nID - 1], 
            OnBuyConfirmCallback);
    }
    //===========================================================
    private void OnBuyConfirmCallback()
    {
        // With no pack stored, nothing is requested and no statistic is recorded.
        if( null == _itemInfo )
        {
            return;
        }
       
        
		// 移动MM
		if (MonoSingleton<SDKController>.GetSingleton().bEnableYiDongMM)
		{			
		}
		// 沃支付
		else if (MonoSingleton<SDKController>.GetSingleton().bEnableWoPaiSDK)
		{            
            // Name and description come from BuyDiamondPanelMgr's fixed tables keyed by nID. The
            // price is sent as a string scaled by 100, so nCost 6 becomes "600".
            string strPayType = ISingleton<BuyDiamondPanelMgr>.Instance().GetBuyDiamondName(_itemInfo.nID);
            string strPayDesc = ISingleton<BuyDiamondPanelMgr>.Instance().GetBuyDiamondDesc(_itemInfo.nID);
			MonoSingleton<SDKController>.GetSingleton().OnWoPaiPay(
                _itemInfo.nID.ToString(), 
                strPayType, 
                (_itemInfo.nCost * 100).ToString(), 
                strPayDesc , 
                PayCompleteHandleEvent );
		}
		//校傲
		else if (MonoSingleton<SDKController>.GetSingleton().bEnableXiaoAo)
		{
            string strPayType = ISingleton<BuyDiamondPanelMgr>.Instance().GetBuyDiamondName(_itemInfo.nID);            
			// This branch passes the scaled price as an int and the pack id as a string.
			MonoSingleton<SDKController>.GetSingleton().OnXiaoAoPay(_itemInfo.nCost * 100 , strPayType, _itemInfo.nID.ToString() , PayCompleteHandleEvent);
		}
		//中国联通沃商店H5
		else if (MonoSingleton<SDKController>.GetSingleton().bEnableWoH5)
		{
            // This branch passes only the pack id, with no price.
            MonoSingleton<SDKController>.GetSingleton().OnWoH5Pay( _itemInfo.nID , PayCompleteHandleEvent);
		}
		//Oppo
		else if (MonoSingleton<SDKController>.GetSingleton().bEnableOppo)
		{
            string strPayType = ISingleton<BuyDiamondPanelMgr>.Instance().GetBuyDiamondName(_itemInfo.nID);
            MonoSingleton<SDKController>.GetSingleton().OnOPPOPay(strPayType, _itemInfo.nCost * 100, PayCompleteHandleEvent);
		}
        //深圳街机SDK
        else if (MonoSingleton<SDKController>.GetSingleton().bEnableYSKJSDK)
        {
            // This branch passes only the scaled price string, such as "600" for nCost 6.
            MonoSingleton<SDKController>.GetSingleton().OnYSKJPay( (_itemInfo.nCost * 100).ToString() , PayCompleteHandleEvent);
        }
		else
		{
            // With no payment SDK flag set, the purchase completes at once without any external
            // payment.
            PayCompleteHandleEvent();
		}

        // Recorded as soon as the pay call returns, whether or not PayCompleteHandleEvent has run
        // yet.
        if (bInShop)
        {
            MonoSingleton<SDKController>.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickBuyDiamond, _itemInfo.nCost.ToString());
        }
        else
        {
            MonoSingleton<SDKController>.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickAddDiamond, _itemInfo.nCost.ToString());
        }
    }
    //==============================================================================================================
    //设置数据
    public void SetData(BuyDiamondItemInfo info)
    {
        // A null info leaves the stored pack, the labels and the active state as they were.
        if( null == info )
        {
            return;
        }

        _itemInfo = info;
      
        string strNum = string.Empty;
      
        // The count is wrapped in NGUI markup tags, so nNum 60 shows as "[b]+60[-]".
        strNum = "[b]+" + info.nNum + "[-]";        
        labNum.text = strNum;

        labGivePercent.text = "送" + info.nGive;
        // The tip sprite shows only when fGivePercent is above zero; the give label is filled
        // either way.
        sprTips.gameObject.SetActive(info.fGivePercent > 0);

        labBuy.text = "[b]" + info.nCost + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1") + "[-]";

        if (MonoSingleton<SDKController>.GetSingleton().bEnableBaiduSDK)
        {
            // With bEnableBaiduSDK set, the shown price is replaced by 0, while nCost is still
            // what payment and statistics use.
            labBuy.text = "[b]0" + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1") + "[-]";
        }

        sprImage.spriteName = info.strImage;

        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
        {
            // Only English gets the fixed font size 33; other languages keep the prefab's size.
            labTitle.fontSize = 33;
        }
        labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_Diamond").Split(',')[info.nID - 1];



        // The key is built by string concatenation, so nID 2 gives "1002".
        PayInfo_ = MonoSingleton<SDKController>.GetSingleton().GetPayInfo("100" + info.nID);

        // The item is switched on only after it has been filled.
        gameObject.SetActive(true);
    }
    //SDK结果处理事件
    public void PayCompleteHandleEvent()
    {
        //增加玩家道具
        GetInfo getInfo = new GetInfo();
        // The grant is base plus bonus, so nNum 60 and nGive 6 give 66 diamonds.
        getInfo.nNum = (_itemInfo.nNum + _itemInfo.nGive);
        getInfo.eType = GetPropType.kDiamond;

        List<GetInfo> getList = new List<GetInfo>();
        getList.Add(getInfo);

        ISingleton<GetPanelMgr>.Instance().ShowGetPanel(getList);

        // The balance logged is UserInfoMgr.Diamond as it reads at this moment.
        MonoSingleton<SDKController>.GetSingleton().GainDiamondDataEye("购买钻石", getInfo.nNum, ISingleton<UserInfoMgr>.Instance().Diamond);

        // The recharge total grows by the pack cost, not by the number of diamonds received.
        ISingleton<UserInfoMgr>.Instance().nRechargeTotal += _itemInfo.nCost;
        MonoSingleton<SDKController>.GetSingleton().PaySuccessDataEye(string.Empty, "购买钻石", _itemInfo.nCost, "苹果内购");
    }   
}
