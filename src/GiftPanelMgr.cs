/// <summary>
/// Singleton that holds the gift window's parameters and asks UIWindowManager to show it with 300
/// as the second argument. The parameterised overload stores the type and open type, plus the hero
/// info when it is non-null. The parameterless overload reuses whatever was stored last.
/// </summary>
public class GiftPanelMgr : ISingleton<GiftPanelMgr>
{
	public void ShowGiftPanel(GiftType giftType, GiftPanelOpenType openType = GiftPanelOpenType.kOtherPanel, ShopHeroItemInfo info = null)
	{
		currGiftType = giftType;
		currOpenType = openType;
		if (info != null)
		{
			heroInfo = info;
		}
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_GIFT_PANEL, 300, true, true);
	}

	public void ShowGiftPanel()
	{
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_GIFT_PANEL, 300, true, true);
	}

	public GiftType currGiftType = GiftType.kSevenDaysPackage;

	public GiftPanelOpenType currOpenType = GiftPanelOpenType.kOtherPanel;

	public ShopHeroItemInfo heroInfo;

	public enum GiftPanelOpenType
	{
		kOtherPanel,
		kFromResultPanel,
		kFromHeroBuyPanel,
		kFromMainPanel
	}

	public enum GiftType
	{
		/// <summary>
		/// Values start at 1. GiftPanel uses them as package state keys and as offsets in product
		/// IDs.
		/// </summary>
		kSevenDaysPackage = 1,
		kPropPackage,
		kPlayPackage,
		kHeroPackage,
		kFirstPunchPackage,
		kMonthCardPackage
	}
}
