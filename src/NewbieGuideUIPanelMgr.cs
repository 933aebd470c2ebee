/// <summary>
/// Opens the newbie guide over the level map and keeps the step it shows (NewbieGuideUIPanel's
/// step containers). Each part of the guide ends on the next level to play: steps 0-1 on level 1,
/// 2-7 (use hero 1002) on level 2, 8-13 (use hero 1003) on level 3, 14-15 on level 4, then 16-18
/// (try hero 1007).
/// </summary>
public class NewbieGuideUIPanelMgr : ISingleton<NewbieGuideUIPanelMgr>
{
	private static readonly int[] _nPartStartArray = { 0, 2, 8, 14, 16 };
	// The step group NewbieGuideUIPanel records as shown at the end of each part.
	private static readonly int[] _nPartGroupArray = { 1, 2, 4, 5, 6 };

	public int Index { get; set; }

	/// <summary>
	/// Opens the guide at the part the player is on, unless it is over or already shown.
	/// </summary>
	public void ShowNewbieGuideUIPanel()
	{
		UserInfoMgr userInfoMgr = ISingleton<UserInfoMgr>.Instance();
		UIWindowManager windowMgr = ISingleton<UIWindowManager>.Instance();
		if (!userInfoMgr.NeedShowNewbieGuideUI || windowMgr.IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL))
		{
			return;
		}

		int nPart = 0;
		while (nPart < 4 && userInfoMgr.GetLevelPassed(nPart + 1))
		{
			++nPart;
		}
		if (!userInfoMgr.GetNewbieGuideUIStepNeedShow(_nPartGroupArray[nPart]))
		{
			return;
		}
		Index = _nPartStartArray[nPart];
		// The steps take the hero roster's tabs and cards into the guide's window, which goes when a
		// level starts: each part opens a new roster, on its first tab, rather than the one left.
		windowMgr.CloseWindow(UIWindowID.EN_UIWID_SELECTHERO_PANEL, true, false);
		// Over the book's pages and menu, whatever the number of windows shown with them.
		windowMgr.AddShowWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL, 100);
	}
}
