/*
 * Displays one gift package and forwards its purchase. SetData stores a GiftItemInfo and the
 * parent's callback. It sets the buy button and its label from the package state and cost, then
 * rebuilds the content grid from diamonds, props, heroes and a special entry. Clicking buy opens a
 * purchase confirmation, and only its confirm callback hands the info and this item back to the
 * parent, which may later call onRefreshButton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//自定义结构
public class GiftItemInfo
{
	public int nDiamond = 0;//钻石数
	/// <summary>
	/// propList and heroList may be null; SetData skips either when null or empty.
	/// </summary>
	public List<PropInfo> propList;
	public List<int> heroList;
	public AchievementGetType getType = AchievementGetType.kNoGet;
	public GiftPanelMgr.GiftType giftType = GiftPanelMgr.GiftType.kFirstPunchPackage;
	/// <summary>
	/// Price shown on the button; zero shows the free-claim text instead.
	/// </summary>
	public int nCost;
	public string title = string.Empty;
	public string strTips = string.Empty;
}

//礼包种类
public class GiftItem : MonoBehaviour
{
	public GameObject goGrid;
	
	//道具
	public GameObject goDiamondItem;
	public GameObject goPropItem;
	public GameObject goHeroItem;

	public GameObject goSpecialItem;
	
	public UILabel labTitle;
	public UILabel labTips;
	public UIButton btnBuy;
	public UILabel labBtnBuy;
	public UILabel labBtnTips;
	
	//结构
	private GiftItemInfo _itemInfo;
	
	//回调
	private Action<GiftItemInfo, GiftItem> callback;
	
	private bool _bInitListener = false;

	void Awake()
	{
		InitData();
	}
	
	void OnEnable()
	{
		AddListener();
		initUI();
	}
	
	void OnDisable()
	{
		RemoveListener();
	}
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	private void InitData()
	{
	}

	void initUI()
	{
	}
	
	/// <summary>
	/// 绑定监听事件
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		UtilityFunction.AddButtonClickListener(btnBuy, OnClickBtnBuy);
	}
	
	/// <summary>
	/// 解除绑定监听事件
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		UtilityFunction.RemoveButtonClickListener(btnBuy);
	}
	
	/// <summary>
	/// 给每个礼包设置数据
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="_callback">Callback.</param>
	public void SetData(GiftItemInfo info, Action<GiftItemInfo, GiftItem> _callback)
	{
		_itemInfo = info;
		callback = _callback;
		
		labTitle.text = _itemInfo.title;
		labTips.text  = _itemInfo.strTips;

		btnBuy.gameObject.SetActive (true);
		labBtnTips.gameObject.SetActive (false);


		// The button is clickable only while the package can be claimed.
		btnBuy.isEnabled = _itemInfo.getType == AchievementGetType.kCanGet;

		// A month card already bought hides the button and shows the days left as 30 minus
		// MonthRewradCount, e.g. a count of 12 shows 18 days.
		if (_itemInfo.giftType == GiftPanelMgr.GiftType.kMonthCardPackage &&  
			_itemInfo.getType == AchievementGetType.kAlreadyGet ){
			btnBuy.gameObject.SetActive (false);
			labBtnTips.gameObject.SetActive (true);
			
			labBtnTips.text = string.Format("剩余：{0}天",30 - ISingleton<UserInfoMgr>.Instance().MonthRewradCount);
		}
		
		if(_itemInfo.getType == AchievementGetType.kCanGet)
		{
			//显示金额
			//100元  $100
			labBtnBuy.text = string.Format(
				"[b]{0} 元[-]",_itemInfo.nCost);
			
			// The Baidu SDK text overrides the price text just set, and a zero cost below
			// overrides both; otherwise nCost 6 shows as 6 元.
			if(SDKController.GetSingleton().bEnableBaiduSDK)
			{
				labBtnBuy.text = "0" + ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondPanel_text1");
			}


			if(_itemInfo.nCost == 0)
			{
				//如果钱数是零显示免费
				labBtnBuy.text = string.Format(
					"[b]免费领取[-]");
			}

		}
		else if(_itemInfo.getType == AchievementGetType.kNoGet)
		{
			//未解锁
			labBtnBuy.text = string.Format("[b]未解锁[-]");
			// The not-unlocked and already-bought states also set the label outline to opaque
			// black.
			labBtnBuy.effectColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		}
		else
		{
			//已领取
			labBtnBuy.text = string.Format("[b]已购买[-]");
			labBtnBuy.effectColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		}


		// The grid is emptied first so repeated SetData calls do not stack entries.
		NGUITools.DestroyChildren(goGrid.transform);
		
		if(_itemInfo.nDiamond > 0)
		{
			GameObject go = NGUITools.AddChild(goGrid, goDiamondItem);
			if(go != null)
			{
				UILabel lab = go.transform.FindChild("labNum").GetComponent<UILabel>();
				lab.text = _itemInfo.nDiamond.ToString();
				go.SetActive(true);
				
				UIGrid grid = goGrid.GetComponent<UIGrid>();
				if(grid != null)
				{
					// repositionNow has the UIGrid lay out its children again after each added
					// entry.
					grid.repositionNow = true;
				}
			}
		}
		
		List<PropInfo> list = _itemInfo.propList;
		if(list != null && list.Count > 0)
		{
			for(int i = 0; i < list.Count; ++i)
			{
				GameObject go = NGUITools.AddChild(goGrid, goPropItem);
				if(go == null)
				{
					continue;
				}
				
				UISprite spr = go.transform.FindChild("sprIcon").GetComponent<UISprite>();
				// Icons are looked up by name from the prop ID, e.g. prop ID 3 uses sprite prop_3.
				spr.spriteName = "prop_" + list[i].nPropID;
				
				UILabel lab = go.transform.FindChild("labNum").GetComponent<UILabel>();
				lab.text = list[i].nNum.ToString();
				
				go.SetActive(true);
				
				UIGrid grid = goGrid.GetComponent<UIGrid>();
				if(grid != null)
				{
					grid.repositionNow = true;
				}
			}
		}
		
		List<int> listHeroID = _itemInfo.heroList;
		if(listHeroID != null && listHeroID.Count > 0)
		{
			for(int i = 0; i < listHeroID.Count; ++i)
			{
				GameObject go = NGUITools.AddChild(goGrid, goHeroItem);
				if(go == null)
				{
					continue;
				}
				
				UISprite spr = go.transform.FindChild("sprIcon").GetComponent<UISprite>();
				spr.spriteName = "hero_" + listHeroID[i];
				
				go.SetActive(true);
				
				UIGrid grid = goGrid.GetComponent<UIGrid>();
				if(grid != null)
				{
					grid.repositionNow = true;
				}
			}
		}

		// Only play packages add the special entry, labelled with the infinity sign.
		if(_itemInfo.giftType == GiftPanelMgr.GiftType.kPlayPackage)
		{
			GameObject go = NGUITools.AddChild(goGrid, goSpecialItem);
			if(go != null)
			{
				UILabel lab = go.transform.FindChild("labNum").GetComponent<UILabel>();
				lab.text = "∞";
				go.SetActive(true);

				UIGrid grid = goGrid.GetComponent<UIGrid>();
				if(grid != null)
				{
					grid.repositionNow = true;
				}
			}
		}
	}
	
	/// <summary>
	/// 点击礼包购买
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickBtnBuy(GameObject go)
	{
		// Nothing is bought here; the parent's callback runs only if the confirmation panel calls
		// OnBuyConfirmCallback.
		ISingleton<BuyConfirmPanelMgr>.Instance().ShowBuyConfirmPanel(
			2, _itemInfo.nCost, _itemInfo.title , OnBuyConfirmCallback);
	}
	
	//购买确认回调
	private void OnBuyConfirmCallback()
	{
		if(callback != null)
		{
			callback(_itemInfo, this);
		}
	}
	
	public void onRefreshButton()
	{
		// The enabled state is read again from UserInfoMgr, while the label is always set to the
		// bought text whatever that state is.
		btnBuy.isEnabled = ISingleton<UserInfoMgr>.Instance().GetPackageIDState((int)_itemInfo.getType) == AchievementGetType.kCanGet;
		
		labBtnBuy.text = string.Format("[b]已购买[-]");
		labBtnBuy.effectColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	}
}
