/*
 * Builds the gift window: one row for each GiftType value, filled with fixed contents and prices
 * and a claim state from UserInfoMgr. OnEnable registers the close button and rebuilds the rows,
 * and OnDisable unregisters it. A row's buy button stores that row's data and widget in
 * _curGiftItemInfo and _curGiftItem, then goes through the SDK flags in a fixed order, or
 * completes at once when no flag is set. PayCompleteHandleEvent reads only those two fields, so it
 * must run after OnClickBtnBuy has set them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftPanel : BaseWindow
{
	/// <summary>
	/// Runs each time the window becomes active, so the row list is rebuilt on every show.
	/// </summary>
	private void OnEnable()
	{
		this.AddListener();
		this.InitUI();
	}

	private void OnDisable()
	{
		this.RemoveListener();
	}

	private void Start()
	{
		// The scroll view's panel is raised one depth above the window's own UIPanel so its rows
		// draw on top. Nothing changes if the window has no UIPanel.
		UIPanel panel = base.transform.GetComponent<UIPanel>();
		if (panel != null)
		{
			this.scrollView.panel.depth = panel.depth + 1;
		}
	}

	private void InitUI()
	{
		// When the seventh sign-in reward reads kGot, state key 1 (kSevenDaysPackage's value)
		// becomes kCanGet before the rows read it.
		if (ISingleton<UserInfoMgr>.Instance().GetSignIn(7) == LoginRewardGetType.kGot)
		{
			ISingleton<UserInfoMgr>.Instance().SetPackageIDState((int)GiftPanelMgr.GiftType.kSevenDaysPackage, AchievementGetType.kCanGet);
		}
		this.CreateItem();
	}

	private void AddListener()
	{
		// The guard stops a second enable from registering the close handler twice. RemoveListener
		// clears it so the next enable registers again.
		if (this._bInitListener)
		{
			return;
		}
		this._bInitListener = true;
		UtilityFunction.AddButtonClickListener(this.btnClose, this.OnClickBtnClose, "effect_click_btn");
	}

	private void RemoveListener()
	{
		if (!this._bInitListener)
		{
			return;
		}
		this._bInitListener = false;
		UtilityFunction.RemoveButtonClickListener(this.btnClose);
	}

	private void CreateItem()
	{
		// Rows from an earlier enable are destroyed first so they don't pile up.
		NGUITools.DestroyChildren(this.goGrid.transform);
		// Enum.GetValues returns the members sorted by value, so rows run: seven days (1), prop
		// (2), play (3), hero (4), first punch (5), month card (6).
		foreach (GiftPanelMgr.GiftType type in Enum.GetValues(typeof(GiftPanelMgr.GiftType)))
		{
			GiftItemInfo giftItemInfo = this.GetGiftItemInfo(type);
			// goItem is cloned as a template. A clone with no GiftItem gets no data and is not
			// activated here.
			GameObject go = NGUITools.AddChild(this.goGrid, this.goItem);
			if (go != null)
			{
				GiftItem item = go.GetComponent<GiftItem>();
				if (item != null)
				{
					item.SetData(giftItemInfo, this.OnClickBtnBuy);
					go.SetActive(true);
				}
			}
		}
		// Asks UIGrid to lay out the new children again.
		this.goGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Every content and price here is a literal. Each state key passed to GetPackageIDState equals
	/// the type's enum value (for example, kHeroPackage = 4 reads key 0x4). That is the same key
	/// PayCompleteHandleEvent writes. A type with no case returns an info with only giftType set.
	/// </summary>
	private GiftItemInfo GetGiftItemInfo(GiftPanelMgr.GiftType type)
	{
		GiftItemInfo giftItemInfo = new GiftItemInfo();
		List<PropInfo> list = new List<PropInfo>();
		List<int> list2 = new List<int>();
		switch (type)
		{
		case GiftPanelMgr.GiftType.kFirstPunchPackage:
			giftItemInfo.title = "首冲礼包";
			list.Add(new PropInfo
			{
				nPropID = 1,
				nNum = 5
			});
			list.Add(new PropInfo
			{
				nPropID = 4,
				nNum = 5
			});
			giftItemInfo.propList = list;
			list2.Add(1012);
			giftItemInfo.heroList = list2;
			giftItemInfo.nCost = 1;
			giftItemInfo.getType = ISingleton<UserInfoMgr>.Instance().GetPackageIDState(0x5);
			giftItemInfo.strTips = "充值任意金额即可购买";
			break;
		case GiftPanelMgr.GiftType.kSevenDaysPackage:
			giftItemInfo.title = "七日大礼包";
			// A nonzero nDiamond makes PayCompleteHandleEvent add a diamond entry.
			giftItemInfo.nDiamond = 0x32;
			list.Add(new PropInfo
			{
				nPropID = 3,
				nNum = 5
			});
			giftItemInfo.propList = list;
			// With a cost of 0, the SDK calls get 0 and nRechargeTotal does not grow on
			// completion.
			giftItemInfo.nCost = 0;
			giftItemInfo.getType = ISingleton<UserInfoMgr>.Instance().GetPackageIDState(0x1);
			giftItemInfo.strTips = "累计登录七天即可领取";
			break;
		case GiftPanelMgr.GiftType.kPropPackage:
			giftItemInfo.title = "道具礼包";
			list.Add(new PropInfo
			{
				nPropID = 1,
				nNum = 5
			});
			list.Add(new PropInfo
			{
				nPropID = 2,
				nNum = 5
			});
			list.Add(new PropInfo
			{
				nPropID = 4,
				nNum = 5
			});
			list.Add(new PropInfo
			{
				nPropID = 3,
				nNum = 5
			});
			giftItemInfo.propList = list;
			giftItemInfo.nCost = 5;
			// This state is fixed and never read from UserInfoMgr, so the prop package shows as
			// available on every open.
			giftItemInfo.getType = AchievementGetType.kCanGet;
			giftItemInfo.strTips = "通关无压力道具大礼包";
			break;
		case GiftPanelMgr.GiftType.kHeroPackage:
			giftItemInfo.title = "角色礼包";
			list2.Add(1004);
			list2.Add(1007);
			list2.Add(1008);
			list2.Add(1006);
			giftItemInfo.heroList = list2;
			giftItemInfo.nCost = 0x12;
			giftItemInfo.getType = ISingleton<UserInfoMgr>.Instance().GetPackageIDState(0x4);
			giftItemInfo.strTips = "角色大礼包，拥有更多的角色";
			break;
		case GiftPanelMgr.GiftType.kPlayPackage:
			giftItemInfo.title = "畅玩礼包";
			// There is no prop or hero list here. This package's reward comes from its own branch
			// in PayCompleteHandleEvent.
			giftItemInfo.getType = ISingleton<UserInfoMgr>.Instance().GetPackageIDState(0x3);
			giftItemInfo.nCost = 3;
			giftItemInfo.strTips = "永久每日获取10点体力";
			break;
		case GiftPanelMgr.GiftType.kMonthCardPackage:
			giftItemInfo.title = "月卡礼包";
			giftItemInfo.getType = ISingleton<UserInfoMgr>.Instance().GetPackageIDState(0x6);
			giftItemInfo.nDiamond = 0x12C;
			giftItemInfo.nCost = 0x1E;
			giftItemInfo.strTips = "购买即得300钻石，每天领取10钻石";
			break;
		}
		// Set after the switch for every type, because it drives the SDK product ID and the state
		// key used on completion.
		giftItemInfo.giftType = type;
		return giftItemInfo;
	}

	private void OnClickBtnClose(GameObject go)
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_GIFT_PANEL, true, true);
	}

	/// <summary>
	/// The row is stored before any SDK call, since every success callback lands in
	/// PayCompleteHandleEvent. The first true flag wins. If YiDongMM is set, nothing happens after
	/// storing.
	/// </summary>
	private void OnClickBtnBuy(GiftItemInfo info, GiftItem item)
	{
		this._curGiftItemInfo = info;
		this._curGiftItem = item;
		if (SDKController.GetSingleton().bEnableYiDongMM)
		{
			return;
		}
		if (SDKController.GetSingleton().bEnableWoPaiSDK)
		{
			// The product ID is 100 plus the enum value, and the price is nCost times 100. For
			// example, the month card (6, cost 30) sends "106" and "3000".
			string productId = (100 + (int)this._curGiftItemInfo.giftType).ToString();
			string productName = this._curGiftItemInfo.title;
			string productDesc = this._curGiftItemInfo.strTips;
			SDKController.GetSingleton().OnWoPaiPay(productId, productName, (this._curGiftItemInfo.nCost * 100).ToString(), productDesc, new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableXiaoAo)
		{
			string str = (100 + (int)this._curGiftItemInfo.giftType).ToString();
			string text = this._curGiftItemInfo.title;
			SDKController.GetSingleton().OnXiaoAoPay(this._curGiftItemInfo.nCost * 100, text, str, new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableWoH5)
		{
			int eventId = 100 + (int)this._curGiftItemInfo.giftType;
			// This path sends only the numeric ID and takes a System.Action, while the other SDK
			// calls take GALNELOR.Action.
			SDKController.GetSingleton().OnWoH5Pay(eventId, new Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableOppo)
		{
			string text2 = this._curGiftItemInfo.title;
			SDKController.GetSingleton().OnOPPOPay(text2, this._curGiftItemInfo.nCost * 100, new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else if (SDKController.GetSingleton().bEnableYSKJSDK)
		{
			SDKController.GetSingleton().OnYSKJPay((this._curGiftItemInfo.nCost * 100).ToString(), new GALNELOR.Action(this.PayCompleteHandleEvent));
		}
		else
		{
			this.PayCompleteHandleEvent();
		}
	}

	/// <summary>
	/// Maps prop IDs 1 to 4 onto reward kinds. Any other ID falls back to kCover, the same as ID 1.
	/// </summary>
	private GetPropType OnGetInfoKey(int propId)
	{
		GetPropType result = GetPropType.kCover;
		if (propId == 1)
		{
			result = GetPropType.kCover;
		}
		else if (propId == 2)
		{
			result = GetPropType.kMagnet;
		}
		else if (propId == 3)
		{
			result = GetPropType.kRevive;
		}
		else if (propId == 4)
		{
			result = GetPropType.kInvincible;
		}
		return result;
	}

	/// <summary>
	/// Marks the package kAlreadyGet, then lists rewards in this order: diamonds, props in list
	/// order, one entry per hero, then power. For example, first punch gives kCover×5,
	/// kInvincible×5 and hero "1012"×1.
	/// </summary>
	private void PayCompleteHandleEvent()
	{
		ISingleton<UserInfoMgr>.Instance().SetPackageIDState((int)this._curGiftItemInfo.giftType, AchievementGetType.kAlreadyGet);
		int nDiamond = this._curGiftItemInfo.nDiamond;
		List<PropInfo> propList = this._curGiftItemInfo.propList;
		List<int> heroList = this._curGiftItemInfo.heroList;
		List<GetInfo> list = new List<GetInfo>();
		if (nDiamond > 0)
		{
			list.Add(new GetInfo
			{
				eType = GetPropType.kDiamond,
				nNum = nDiamond
			});
		}
		if (propList != null && propList.Count > 0)
		{
			for (int i = 0; i < propList.Count; i++)
			{
				list.Add(new GetInfo
				{
					eType = this.OnGetInfoKey(propList[i].nPropID),
					nNum = propList[i].nNum
				});
			}
		}
		if (heroList != null && heroList.Count > 0)
		{
			for (int i = 0; i < heroList.Count; i++)
			{
				list.Add(new GetInfo
				{
					eType = GetPropType.kHero,
					strParam = heroList[i].ToString(),
					nNum = 1
				});
			}
		}
		if (this._curGiftItemInfo.giftType == GiftPanelMgr.GiftType.kPlayPackage)
		{
			// The play package sets bIsBuyPowerReward to 1 and adds one kPower entry.
			ISingleton<UserInfoMgr>.Instance().bIsBuyPowerReward = 1;
			list.Add(new GetInfo
			{
				eType = GetPropType.kPower,
				nNum = 1
			});
		}
		Action onCompleteCallback = null;
		if (this._curGiftItemInfo.giftType == GiftPanelMgr.GiftType.kMonthCardPackage)
		{
			// Only the month card passes a callback, which opens the month reward panel.
			// ShowGetPanel receives it as its completion callback.
			onCompleteCallback = delegate()
			{
				ISingleton<MonthRewardPanelMgr>.Instance().ShowMonthRewardPanel();
			};
		}
		ISingleton<GetPanelMgr>.Instance().ShowGetPanel(list, onCompleteCallback);
		// Refreshes the clicked row so its button shows the new state.
		this._curGiftItem.onRefreshButton();
		// HeroDetailPanel reads this total to enable the buy button for hero 0x3F1.
		ISingleton<UserInfoMgr>.Instance().nRechargeTotal += this._curGiftItemInfo.nCost;
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_GIFT_PANEL, true, true);
	}

	/// <summary>
	/// Parent object that the rows are cloned under.
	/// </summary>
	public GameObject goGrid;

	/// <summary>
	/// Row template that CreateItem clones for each gift type.
	/// </summary>
	public GameObject goItem;

	public UIScrollView scrollView;

	public UILabel labTitleName;

	public UIAtlas heroAtlas;

	public UIAtlas diamondAtlas;

	public UILabel labMoney;

	public UIButton btnBuy;

	public UIButton btnSprBg;

	public UIButton btnClose;

	public UISprite sprIcon;

	public GameObject goGot;

	public UILabel labContent;

	private bool _bInitListener;

	/// <summary>
	/// Set by OnClickBtnBuy and read by PayCompleteHandleEvent. It is null until the first buy
	/// click.
	/// </summary>
	private GiftItemInfo _curGiftItemInfo;

	private GiftItem _curGiftItem;
}
