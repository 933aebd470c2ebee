/*
 * Shows one diamond-priced shop entry and runs its purchase. SetData fills the labels and keeps
 * the info that later steps read. A buy click checks the diamond balance, then opens either the
 * diamond store or a confirm dialog. That dialog's callback deducts the diamonds and shows the get
 * panel. The click listener is added on enable and removed on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopTellFareItem : MonoBehaviour
{
	public UILabel labTitle;
	public UISprite sprIcon;
	public UILabel labCost;
	public UIButton btnBuy;

	public ShopTellFareInfo _itemInfo;

	/// <summary>
	/// Guards AddListener and RemoveListener so the click handler is registered at most once per
	/// enable cycle.
	/// </summary>
	private bool _bInitListener = false;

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

	private void InitData()
	{

	}

	private void AddListener()
	{
		if (_bInitListener) return;
		_bInitListener = true;

		UtilityFunction.AddButtonClickListener(btnBuy, OnClickBuy, UISoundType.keyValue.effect_click_btn.ToString());
	}

	private void RemoveListener()
	{
		if (!_bInitListener) return;

		_bInitListener = false;
		UtilityFunction.RemoveButtonClickListener(btnBuy);
	}

	/// <summary>
	/// Disables the button first so repeated taps cannot open several dialogs. It is re-enabled
	/// right away when diamonds are short, otherwise once the dialog is shown, as the dialog may be
	/// cancelled, and again after the get panel closes.
	/// </summary>
	private void OnClickBuy(GameObject go)
	{
		btnBuy.isEnabled = false;
		if (ISingleton<UserInfoMgr>.Instance().Diamond < _itemInfo.fCost)
		{
			ResetButtonState();
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
		}
		else
		{
			ISingleton<IdentifyPanelMgr>.Instance().ShowBuyTellFarePanel((int)_itemInfo.propType, labTitle.text, _itemInfo.propType, onBuyTellFareCallback);
			ResetButtonState();
		}
	}

	private void onBuyTellFareCallback()
	{
		// Diamonds are taken only when the dialog confirms; the int cast drops any fraction of
		// fCost, so a cost of 9000 deducts 9000.
		ISingleton<UserInfoMgr>.Instance().Diamond -= (int)_itemInfo.fCost;
		GetInfo getInfo = new GetInfo();
		getInfo.nNum = _itemInfo.nNum;
		getInfo.eType = _itemInfo.getType;
		List<GetInfo> listInfo = new List<GetInfo>();
		listInfo.Add(getInfo);
		ISingleton<GetPanelMgr>.Instance().ShowGetPanel(listInfo,ResetButtonState);
	}

	private void ResetButtonState()
	{
		btnBuy.isEnabled = true;
	}

	public void SetData(ShopTellFareInfo info)
	{
		// A null info leaves the earlier data, labels and active state unchanged.
		if (info == null) return;
		_itemInfo = info;
		labCost.text = "[b]" + info.fCost + "[-]";
		// Prop type values of 5 and above use the traffic sprite, the same threshold the widget
		// uses to pick GetPropType.kTraffic.
		sprIcon.spriteName = (int)_itemInfo.propType >= 5 ? "shop_item_traffic" : "shop_item_tellfare";
		// The localized string is a comma-separated list indexed by propType minus one, so type 1
		// takes the first entry; a type with no matching entry throws an index error.
		labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_TellFare").Split(',')[((int)info.propType) - 1];
		gameObject.SetActive(true);
	}
}
