using UnityEngine;

/// <summary>
/// Offers the monthly reward panel only when package 6 has been collected and the monthly diamonds
/// have not yet been claimed today.
/// </summary>
public class MonthRewardPanelMgr : ISingleton<MonthRewardPanelMgr>
{
    public void ShowMonthRewardPanel()
    {
        // Shown on the UIHigh layer at automatic depth, on top of the windows already open.
        if (ISingleton<UserInfoMgr>.Instance().GetPackageIDState(6) == AchievementGetType.kAlreadyGet  && ISingleton<UserInfoMgr>.Instance().CanRewardMonthDiamond)
            ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_MONTHREWRAD_PANEL, 0, true, true);
    }
}
