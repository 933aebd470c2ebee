/*
 * Shows a purchase confirmation built from the state BuyConfirmPanelMgr holds. Each enable
 * rebuilds the texts from that state and wires the buttons. Confirming runs the stored callback
 * once and then closes the window. Cancel and close only close the window.
 */
using System;
using GALNELOR;
using UnityEngine;

public class BuyConfirmPanel : BaseWindow
{
	public UILabel labContent;
	public UILabel labCost;
	public UILabel labDiamond;
	public UIButton btnOK;
	public UIButton btnCancel;
	public UIButton btnClose;
	/// <summary>
	/// Guards AddListener and RemoveListener so the handlers are attached at most once per enable
	/// and removed only if they were attached.
	/// </summary>
	private bool _bInitListener;
	private void OnEnable()
	{
		AddListener();
		InitUI();
	}
	private void OnDisable()
	{
		RemoveListener();
	}
	private void AddListener()
	{
		if (_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		UtilityFunction.AddButtonClickListener(btnOK, OnClickBtnOK, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnCancel, OnClickBtnCancel, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnCancel, "effect_click_btn");
	}
	private void RemoveListener()
	{
		if (!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		UtilityFunction.RemoveButtonClickListener(btnOK);
		UtilityFunction.RemoveButtonClickListener(btnCancel);
		UtilityFunction.RemoveButtonClickListener(btnClose);
	}
	private void InitUI()
	{
		labContent.text = string.Format("确定购买{0}吗？", ISingleton<BuyConfirmPanelMgr>.Instance().curTitle);
		// Type 1 shows the diamond cost label and type 2 the money label; any other value leaves
		// both labels as they were.
		if (ISingleton<BuyConfirmPanelMgr>.Instance().nBuyType == 1)
		{
			labCost.gameObject.SetActive(false);
			labDiamond.gameObject.SetActive(true);
		}
		else
		{
			if (ISingleton<BuyConfirmPanelMgr>.Instance().nBuyType == 2)
			{
				labCost.gameObject.SetActive(true);
				labDiamond.gameObject.SetActive(false);
			}
		}
		labCost.text = string.Format("花费：{0}元", ISingleton<BuyConfirmPanelMgr>.Instance().curCost);
		// With this SDK controller flag set, the money label shows zero instead of the stored
		// cost.
		if (MonoSingleton<SDKController>.GetSingleton().bEnableBaiduSDK)
		{
			labCost.text = string.Format("花费：0元");
		}
		labDiamond.text = string.Format("花费：{0}", ISingleton<BuyConfirmPanelMgr>.Instance().curCost);
	}
	private void OnClickBtnOK(GameObject go)
	{
		if (ISingleton<BuyConfirmPanelMgr>.Instance().curCallback != null)
		{
			ISingleton<BuyConfirmPanelMgr>.Instance().curCallback();
		}
		// The callback is cleared after the call, so a second click before the window closes
		// cannot run the purchase again. Cancel leaves it set until the next ShowBuyConfirmPanel
		// overwrites it.
		ISingleton<BuyConfirmPanelMgr>.Instance().curCallback = null;
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUYCONFIRM_PANEL, true, true);
	}
	private void OnClickBtnCancel(GameObject go)
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BUYCONFIRM_PANEL, true, true);
	}
}
