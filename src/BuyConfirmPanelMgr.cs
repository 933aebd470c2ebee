/*
 * Holds the parameters of the pending purchase confirmation; ShowBuyConfirmPanel stores them, then
 * asks the window manager to show the panel, which reads them when enabled.
 */
using System;
public class BuyConfirmPanelMgr : ISingleton<BuyConfirmPanelMgr>
{
	public int nBuyType = 1;
	public Action curCallback;
	public int curCost;
	public string curTitle = string.Empty;
	public void ShowBuyConfirmPanel(int nType, int nCost, string strTitle, Action callback)
	{
		nBuyType = nType;
		curCost = nCost;
		curTitle = strTitle;
		curCallback = callback;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_BUYCONFIRM_PANEL, 600, true, true);
	}
}
