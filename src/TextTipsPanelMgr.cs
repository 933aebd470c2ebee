/*
 * Holds the tip text and its local position, then queues the tips window that reads them. HideTips
 * closes that window again.
 */
using UnityEngine;

public class TextTipsPanelMgr : ISingleton<TextTipsPanelMgr>
{
	public string strTextTips = string.Empty;
	public Vector2 v2Position = Vector2.zero;

	public void ShowTips(string strContent, Vector2 v2Pos)
	{
		strTextTips = strContent;
		// The Vector2 is later applied as the tip's localPosition, with z set to 0.
		v2Position = v2Pos;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, 0, false, true);
	}

	public void HideTips()
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, true, true);
	}
}
