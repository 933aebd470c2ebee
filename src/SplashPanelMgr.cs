/*
 * Stores the splash image key and the completion callback, then queues the splash window.
 * SplashPanel reads both fields when it is enabled.
 */
using System;

public class SplashPanelMgr : ISingleton<SplashPanelMgr>
{
	public Action onCompleteCallback;
	public string strTexturePath = string.Empty;

	public void ShowSplashPanel(string strPath, Action callback)
	{
		strTexturePath = strPath;
		onCompleteCallback = callback;
		// Both fields are set before the window is queued, so the panel can read them.
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, 200, false, true);
	}
}
