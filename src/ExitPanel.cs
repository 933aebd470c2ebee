/*
 * Asks the player to confirm quitting. OK records a stat event, notifies the DataEye agent when
 * that SDK is enabled, then quits; Cancel and Close both record a cancel event and close the
 * panel.
 */
using UnityEngine;

//退出游戏面板
public class ExitPanel : BaseWindow
{
	public UIButton btnOK;//确认
	public UIButton btnCancel;//取消
	public UIButton btnClose;//关闭

	/// <summary>
	/// Keeps binding paired across OnEnable and OnDisable so handlers are never added twice.
	/// </summary>
	private bool _bInitListener = false;
	
	void OnEnable()
	{
		AddListener();
	}
	
	void OnDisable()
	{
		RemoveListener();
	}
	
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;

		UtilityFunction.AddButtonClickListener(btnOK, OnClickBtnOK);
		UtilityFunction.AddButtonClickListener(btnCancel, OnClickBtnCancel);
		// Close shares the cancel handler, so it is counted as a cancel.
		UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnCancel);
	}
	
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		UtilityFunction.RemoveButtonClickListener(btnOK);
		UtilityFunction.RemoveButtonClickListener(btnCancel);
		UtilityFunction.RemoveButtonClickListener(btnClose);
	}
	
	private void OnClickBtnOK(GameObject go)
	{
		
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickExitPanelOk,string.Empty);

		if(SDKController.GetSingleton().bEnableDataEyeSDK)
		{
			DCAgent.onKillProcessOrExit();
		}
	
		Application.Quit();
	}
	
	private void OnClickBtnCancel(GameObject go)
	{
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickExitPanelCancel,string.Empty);
		
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_EXIT_PANEL);
	}
}
