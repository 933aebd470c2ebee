/// <summary>
/// Holds the hero for the detail window and shows it. A null info is ignored, so this method never
/// opens the window without a hero.
/// </summary>
public class HeroDetailPanelMgr : ISingleton<HeroDetailPanelMgr>
{
	public void ShowChestDetailPanel(ShopHeroItemInfo info)
	{
		if (info == null)
		{
			return;
		}
		heroInfo = info;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_HERODETAIL_PANEL, 200, false, true);
	}

	public ShopHeroItemInfo heroInfo;
}
