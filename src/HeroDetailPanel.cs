/*
 * Shows the hero in HeroDetailPanelMgr.heroInfo: localized labels, one grid row per ability line,
 * prices, name and icon, then buy buttons chosen by ownership. The diamond path confirms with
 * dialog type 1 and deducts diamonds. The money path confirms with type 2 and goes through the SDK
 * flags, ending in PayCompleteHandleEvent. Both mark the hero owned and call RefreshBtn. heroInfo
 * must be set before the window enables, since InitUI dereferences it without a check.
 */
using System;
using UnityEngine;

public class HeroDetailPanel : BaseWindow
{
	private void OnEnable()
	{
		this.AddListener();
		this.InitUI();
	}

	private void OnDisable()
	{
		this.RemoveListener();
	}

	private void InitUI()
	{
		this.labContentT.text = ISingleton<LocalizationMgr>.Instance().GetString("HeroDetailPanel_text2");
		this.labBtnGet.text = ISingleton<LocalizationMgr>.Instance().GetString("HeroDetailPanel_text1");
		if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
		{
			// English text gets a smaller font size of 20.
			this.labContent.fontSize = 20;
		}
		ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
		// labContent is set before each AddChild, so each clone takes the current text. Each row
		// shows its own line only if labContent is inside the goItem template.
		for (int i = 0; i < heroInfo.strDetailList.Count; i++)
		{
			this.labContent.text = heroInfo.strDetailList[i].strAbilityDetail;
			NGUITools.AddChild(this.goGrid, this.goItem).SetActive(true);
		}
		this.labDiamond.text = heroInfo.nPrice.ToString();
		this.labMoney.text = heroInfo.nPrice + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1");
		// With the Baidu flag set, the money label shows "0" plus the suffix instead of the price.
		if (SDKController.GetSingleton().bEnableBaiduSDK)
		{
			this.labMoney.text = "0" + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1");
		}
		this.labName.text = heroInfo.strHeroName;
		this.sprIcon.spriteName = heroInfo.strHeroIcon;
		this.RefreshBtn();
	}

	private void AddListener()
	{
		if (this._bInitListener)
		{
			return;
		}
		this._bInitListener = true;
		UtilityFunction.AddButtonClickListener(this.btnBuy, this.OnClickBtnBuy, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(this.btnBuyByMoney, this.OnClickBtnBuyByMoney, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(this.btnClose, this.OnClickBtnClose, "effect_click_btn");
	}

	private void RemoveListener()
	{
		if (!this._bInitListener)
		{
			return;
		}
		this._bInitListener = false;
		UtilityFunction.RemoveButtonClickListener(this.btnBuy);
		UtilityFunction.RemoveButtonClickListener(this.btnBuyByMoney);
		UtilityFunction.RemoveButtonClickListener(this.btnClose);
	}

	private void OnClickBtnBuy(GameObject go)
	{
		ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
		// ShowBuyConfirmPanel gets 1 here and 2 on the money path, and this panel's confirm
		// handler is passed as its callback.
		ISingleton<BuyConfirmPanelMgr>.Instance().ShowBuyConfirmPanel(1, heroInfo.nPrice, heroInfo.strHeroName, new Action(this.OnBuyConfirmCallback));
	}

	private void OnBuyConfirmCallback()
	{
		ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
		// If diamonds fall short, nothing is deducted and the buy-diamond panel opens. For
		// example, holding 80 with a price of 100 opens it.
		if (ISingleton<UserInfoMgr>.Instance().Diamond < heroInfo.nPrice)
		{
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
		}
		else
		{
			// Deducts first, then reports the spend along with the new balance.
			ISingleton<UserInfoMgr>.Instance().Diamond -= heroInfo.nPrice;
			SDKController.GetSingleton().LostDiamondDataEye("购买角色", heroInfo.nPrice, ISingleton<UserInfoMgr>.Instance().Diamond);
			HeroOwnInfo heroOwnInfo = new HeroOwnInfo();
			heroOwnInfo.bGet = true;
			heroOwnInfo.nHeroID = heroInfo.nID;
			ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(heroInfo.nID, heroOwnInfo);
			// The array is indexed by hero type. The bought hero becomes the one in use for its
			// type before the array is written back and the purchase event is broadcast.
			int[] usingHeroArray = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();
			usingHeroArray[(int)heroInfo._eHeroType] = heroInfo.nID;
			ISingleton<UserInfoMgr>.Instance().SetUsingHeroArray(usingHeroArray);
			Messenger.Broadcast(UIEventType.EN_UI_BUY_HERO);
			this.RefreshBtn();
		}
	}

	private void OnClickBtnBuyByMoney(GameObject go)
	{
		ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
		ISingleton<BuyConfirmPanelMgr>.Instance().ShowBuyConfirmPanel(2, heroInfo.nPrice, heroInfo.strHeroName, new Action(this.OnBuyByMoneyConfirmCallback));
	}

	/// <summary>
	/// Uses the same SDK order as GiftPanel. The product ID is the hero's nID and the price is
	/// nPrice times 100, so a price of 6 sends "600".
	/// </summary>
	private void OnBuyByMoneyConfirmCallback()
	{
		if (SDKController.GetSingleton().bEnableYiDongMM)
		{
			return;
		}
		if (SDKController.GetSingleton().bEnableWoPaiSDK)
		{
			ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
			string productDesc = "购买英雄" + heroInfo.strHeroName + "，拥有更多通关技能！";
			SDKController.GetSingleton().OnWoPaiPay(heroInfo.nID.ToString(), heroInfo.strHeroName, (heroInfo.nPrice * 100).ToString(), productDesc, new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableXiaoAo)
		{
			ShopHeroItemInfo heroInfo2 = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
			SDKController.GetSingleton().OnXiaoAoPay(heroInfo2.nPrice * 100, heroInfo2.strHeroName, heroInfo2.nID.ToString(), new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableWoH5)
		{
			ShopHeroItemInfo heroInfo3 = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
			SDKController.GetSingleton().OnWoH5Pay(heroInfo3.nID, new Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableOppo)
		{
			ShopHeroItemInfo heroInfo4 = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
			SDKController.GetSingleton().OnOPPOPay(heroInfo4.strHeroName, heroInfo4.nPrice * 100, new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableYSKJSDK)
		{
			ShopHeroItemInfo heroInfo5 = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
			SDKController.GetSingleton().OnYSKJPay((heroInfo5.nPrice * 100).ToString(), new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else
		{
			this.PayCompleteHandleEvent();
		}
	}

	private void OnClickBtnClose(GameObject go)
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_HERODETAIL_PANEL, true, true);
	}

	/// <summary>
	/// nBuyType picks which buy button to show or hide; the other button is left untouched. Hero
	/// 0x3F1 is also enabled only when nRechargeTotal is at least 0x12. goGot shows once the hero
	/// is owned.
	/// </summary>
	private void RefreshBtn()
	{
		ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
		if (heroInfo.nBuyType == 1)
		{
			this.btnBuy.gameObject.SetActive(!ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(heroInfo.nID).bGet);
			if (heroInfo.nID == 0x3F1)
			{
				this.btnBuy.isEnabled = (ISingleton<UserInfoMgr>.Instance().nRechargeTotal >= 0x12);
			}
		}
		else if (heroInfo.nBuyType == 2)
		{
			this.btnBuyByMoney.gameObject.SetActive(!ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(heroInfo.nID).bGet);
		}
		this.goGot.SetActive(ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(ISingleton<HeroDetailPanelMgr>.Instance().heroInfo.nID).bGet);
	}

	/// <summary>
	/// Unlike the diamond path, this refreshes hero achievements and adds nPrice to nRechargeTotal,
	/// but it does not set the in-use hero.
	/// </summary>
	private void PayCompleteHandleEvent()
	{
		ShopHeroItemInfo heroInfo = ISingleton<HeroDetailPanelMgr>.Instance().heroInfo;
		HeroOwnInfo heroOwnInfo = new HeroOwnInfo();
		heroOwnInfo.bGet = true;
		heroOwnInfo.nHeroID = heroInfo.nID;
		ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(heroInfo.nID, heroOwnInfo);
		ISingleton<UserInfoMgr>.Instance().reflashHeroAchievement();
		ISingleton<UserInfoMgr>.Instance().nRechargeTotal += heroInfo.nPrice;
		this.RefreshBtn();
	}

	public UILabel labName;

	public UILabel labDiamond;

	public UILabel labMoney;

	public UILabel labContent;

	public UIButton btnBuy;

	public UIButton btnBuyByMoney;

	public UIButton btnClose;

	public UISprite sprIcon;

	public GameObject goGot;

	public GameObject goGrid;

	public GameObject goItem;

	private bool _bInitListener;

	public UILabel labContentT;

	public UILabel labBtnGet;
}
