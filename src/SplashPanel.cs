/*
 * Shows the splash image chosen by SplashPanelMgr.strTexturePath, then after two seconds closes
 * itself and runs the manager's completion callback.
 */
using UnityEngine;

public class SplashPanel : BaseWindow
{
	public GameObject go4399;
	public GameObject goXiaoAo;

	private void OnEnable()
	{
		// Only the two path values checked here activate an object; any other value shows neither,
		// but the panel still closes after the delay.
		if (ISingleton<SplashPanelMgr>.Instance().strTexturePath == "4399")
		{
			go4399.SetActive(true);
		}

		if (ISingleton<SplashPanelMgr>.Instance().strTexturePath == "xiaoao")
		{
			goXiaoAo.SetActive(true);
		}

		// Invoke finds the method by name, so renaming CloseWindow stops the timer without a
		// compile error.
		Invoke("CloseWindow", 2);
	}

	private void CloseWindow()
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, true, true);

		if (ISingleton<SplashPanelMgr>.Instance().onCompleteCallback != null)
		{
			ISingleton<SplashPanelMgr>.Instance().onCompleteCallback();
		}
	}
}
