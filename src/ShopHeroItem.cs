/*
 * One row of the hero shop. ShopHeroItemInfo holds the row's data and ShopHeroItem shows it and
 * handles buying. SetData shows the price as diamonds (nBuyType 1) or money (nBuyType 2) and calls
 * RefreshBtn. That call hides the buy button and shows the owned marker once the hero is owned.
 * Buying goes through a confirm panel. Its callback then either spends diamonds at once or hands
 * the price to whichever payment SDK flag is set first, with PayCompleteHandleEvent as the
 * completion step. Every item also listens for EN_UI_BUY_HERO, so all rows refresh their ownership
 * state after any purchase.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data handed from the hero widget to each item. nBuyType 1 means a diamond price and 2 means a
/// money price, and _eHeroType indexes the using-hero array on a diamond purchase.
/// </summary>
public class ShopHeroItemInfo 
{
	public int nID;
	public string strHeroName = string.Empty;
	public int nBuyType = 1;
	public int nPrice;
	public string strHeroIcon = string.Empty;
	public List<HeroAbilityConfig> strDetailList;

    public  SelectHeroType _eHeroType;
}

public class ShopHeroItem : MonoBehaviour 
{
	public UILabel labName;
	public UILabel labDiamond;
	public UILabel labMoney;
	public UISprite sprDiamond;
	public UIButton btnBuy;
	public UIButton btnShowDetail;
	public GameObject goGot;
	public UISprite sprIcon;

	private ShopHeroItemInfo _itemInfo;
	
	/// <summary>
	/// 是否初始化过
	/// </summary>
	private bool _bInitListener = false;
	public UILabel labGoGot;
	#region Panel Function
	
	/// <summary>
	/// 显示
	/// </summary>
	private void OnEnable()
	{
		initUI ();
		AddListener();
	}
	
	/// <summary>
	/// 隐藏
	/// </summary>
	private void OnDisable()
	{
		RemoveListener();
	}
	private void initUI()
	{
		labGoGot.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_HeroPanel_text1");
	}
	
	/// <summary>
	/// 初始化监听组件
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		UtilityFunction.AddButtonClickListener(
			btnBuy,  
			OnClickBtnBuy,
			"effect_click_btn"
			);
		
		UtilityFunction.AddButtonClickListener(
			btnShowDetail,
			OnClickBtnShowDetail,
			"effect_click_btn"
			);

		// This is a broadcast subscription. A buy in one row makes every enabled row re-read its
		// ownership.
		Messenger.AddListener(RefreshBtn, UIEventType.EN_UI_BUY_HERO);
	}
	

	/// <summary>
	/// 移除监听组件
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		UtilityFunction.RemoveButtonClickListener(btnBuy);
		
		UtilityFunction.RemoveButtonClickListener(btnShowDetail);
		
		Messenger.RemoveListener(RefreshBtn, UIEventType.EN_UI_BUY_HERO);
	}
	#endregion
	
	/// <summary>
	/// 响应点击购买
	/// </summary>
	/// <param name="go"></param>
	private void OnClickBtnBuy(GameObject go)
	{
		// Buying itself happens in OnBuyConfirmCallback, which runs only after the player confirms
		// in this panel.
		ISingleton<BuyConfirmPanelMgr>.Instance().ShowBuyConfirmPanel(_itemInfo.nBuyType, _itemInfo.nPrice, _itemInfo.strHeroName, OnBuyConfirmCallback);
	}
	
	/// <summary>
	/// 响应点击预览
	/// </summary>
	/// <param name="go"></param>
	private void OnClickBtnShowDetail(GameObject go)
	{
		ISingleton<HeroDetailPanelMgr>.Instance().ShowChestDetailPanel(_itemInfo);
	}
	#region Panel Function

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="info">Info.</param>
	public void SetData(ShopHeroItemInfo info)
	{
		if(info == null)
		{
			return;
		}
		
		_itemInfo = info;

        labName.text = info.strHeroName;
        // Only types 1 and 2 change visibility. Any other value leaves the labels as they were,
        // although both price texts are still written below.
        if(_itemInfo.nBuyType == 1)
        {
            labDiamond.gameObject.SetActive(true);
            sprDiamond.gameObject.SetActive(true);
            labMoney.gameObject.SetActive(false);
        }
        else if(_itemInfo.nBuyType == 2)
        {
            labDiamond.gameObject.SetActive(false);
            sprDiamond.gameObject.SetActive(false);
            labMoney.gameObject.SetActive(true);
        }

        //字符串
        labDiamond.text = info.nPrice.ToString();
        labMoney.text = info.nPrice + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1");
        // When this SDK flag is set, the money label is overwritten to read zero followed by the
        // same localized suffix.
        if (GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableBaiduSDK)
        {
            labMoney.text = "0" + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1");
        }
        sprIcon.spriteName = info.strHeroIcon;

        // RefreshBtn reads _itemInfo, so it must run after _itemInfo is assigned above. The same
        // holds for the message-driven calls, which assume SetData has already run.
        RefreshBtn();
        //激活
        gameObject.SetActive(true);

	}
	#endregion
	
	/// <summary>
	/// 刷新按钮
	/// </summary>
	private void RefreshBtn()
	{
		// The buy button and the owned marker are exact opposites, both driven by the bGet flag of
		// the same ownership record.
		btnBuy.gameObject.SetActive(!ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(_itemInfo.nID).bGet);
	    
		if (_itemInfo.nID == 1009)
		{
		    // For hero ID 1009 the button is greyed out until nRechargeTotal reaches 18.
		    // PayCompleteHandleEvent raises that total with each money purchase.
		    btnBuy.isEnabled = ISingleton<UserInfoMgr>.Instance().nRechargeTotal >= 18;
		}

	    goGot.SetActive(ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(_itemInfo.nID).bGet);
	}
	
	/// <summary>
	/// 购买完成后的操作
	/// </summary>
	private void PayCompleteHandleEvent()
	{
        HeroOwnInfo heroOwnInfo = new HeroOwnInfo();
        heroOwnInfo.bGet = true;
        heroOwnInfo.nHeroID = _itemInfo.nID;
        ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(_itemInfo.nID, heroOwnInfo);
	    UserInfoMgr.Instance().reflashHeroAchievement();
	    // The price is added to the running total, which the 1009 check in RefreshBtn compares
	    // against 18.
	    UserInfoMgr.Instance().nRechargeTotal += _itemInfo.nPrice;

		RefreshBtn();
	}

    /// 购买确认回调
    private void OnBuyConfirmCallback()
    {
        if (_itemInfo.nBuyType == 1) //钻石
        {
            // With too few diamonds nothing is deducted. The buy-diamond panel opens instead and
            // the purchase must be repeated.
            if (ISingleton<UserInfoMgr>.Instance().Diamond < _itemInfo.nPrice)
            {
                ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
            }
            else
            {
                //扣除钻石
                ISingleton<UserInfoMgr>.Instance().Diamond -= _itemInfo.nPrice;
                GALNELOR.MonoSingleton<SDKController>.GetSingleton().LostDiamondDataEye("购买角色", _itemInfo.nPrice, ISingleton<UserInfoMgr>.Instance().Diamond);

                //代表已购买
                HeroOwnInfo heroOwnInfo = new HeroOwnInfo();

                heroOwnInfo.bGet = true;
                heroOwnInfo.nHeroID = _itemInfo.nID;
                ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(_itemInfo.nID, heroOwnInfo);

                UserInfoMgr.Instance().reflashHeroAchievement();


                int[] usingHeroIDArray = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();
                // The bought hero becomes the one in use for its type slot. For example, a type
                // whose int value is 2 replaces element 2 of the array.
                usingHeroIDArray[(int)_itemInfo._eHeroType] = _itemInfo.nID;
                ISingleton<UserInfoMgr>.Instance().SetUsingHeroArray(usingHeroIDArray);

                RefreshBtn();
            }
        }
        else if (_itemInfo.nBuyType == 2) //人民币
        {
            FYDebug.Log("使用钱够买英雄");

            // Only the first enabled SDK flag in this order is used. The prices passed to the SDK
            // calls are multiplied by 100; a price of 6 becomes 600.
            if (GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableYiDongMM)
            {
            }
            else if (GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableWoPaiSDK )
            {
                //联通
                string app_ext1_CallBack = "购买英雄" + _itemInfo.strHeroName + "，拥有更多通关技能！";
                GALNELOR.MonoSingleton<SDKController>.GetSingleton().OnWoPaiPay(_itemInfo.nID.ToString(),_itemInfo.strHeroName, (_itemInfo.nPrice * 100).ToString(), app_ext1_CallBack, PayCompleteHandleEvent);
            }
            else if ( GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableXiaoAo )
            {
                //小奥
                GALNELOR.MonoSingleton<SDKController>.GetSingleton().OnXiaoAoPay(_itemInfo.nPrice * 100, _itemInfo.strHeroName, _itemInfo.nID.ToString(), PayCompleteHandleEvent);
            }
            else if(GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableWoH5)
            {
                //联通WOH5方式
                GALNELOR.MonoSingleton<SDKController>.GetSingleton().OnWoH5Pay(_itemInfo.nID ,PayCompleteHandleEvent);
            }
            else if ( GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableOppo)
            {
                //OPPO
                GALNELOR.MonoSingleton<SDKController>.GetSingleton().OnOPPOPay(_itemInfo.strHeroName,_itemInfo.nPrice * 100 , PayCompleteHandleEvent);
            }
            else if ( GALNELOR.MonoSingleton<SDKController>.GetSingleton().bEnableYSKJSDK)
            {
                //颜色科技
                GALNELOR.MonoSingleton<SDKController>.GetSingleton().OnYSKJPay( (_itemInfo.nPrice*100).ToString(), PayCompleteHandleEvent);
            }
            else
            {
                // With no payment SDK flag set, the purchase completes at once without any
                // external payment step.
                PayCompleteHandleEvent();
            }
        }

        //统计     购买英雄记录
        GALNELOR.MonoSingleton<SDKController>.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickBuyHero, _itemInfo.strHeroName);

    }
}
