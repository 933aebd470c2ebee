/// <summary>
/// Opens the book's menu over the window shown. It is not closed when other windows are shown
/// (UIWindowManager.CloseActiveWindow skips it).
/// </summary>
public class MainMenuPanelMgr : ISingleton<MainMenuPanelMgr>
{
	/// <summary>
	/// Read by MainMenuPanel when it enables: true fades it in with the level map while the book
	/// opens.
	/// </summary>
	public bool bAlphaAnim;

	public void ShowMainMenuPanel()
	{
		bAlphaAnim = false;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL);
	}

	public void ShowMainMenuPanelWithAlpha()
	{
		bAlphaAnim = true;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL);
	}
}
