/*
 * Stores the chapter id, text, and star and diamond requirements for UnlockPanel, then queues its
 * window. The fields keep these values until the next call.
 */
using System.Security.Cryptography;
using UnityEngine;

public class UnlockPanelMgr : ISingleton<UnlockPanelMgr>
{
	public int ChapterID;
	public string Content = string.Empty;
	public int NeedStar;
	public int NeedDiamond;

	public void ShowUnlockPanel(int nCID, string strContent, int nNeedStar, int nNeedDiamond)
	{
		ChapterID = nCID;
		Content = strContent;
		NeedStar = nNeedStar;
		NeedDiamond = nNeedDiamond;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_UNLOCK_PANEL, 0, false, true);
	}
}
