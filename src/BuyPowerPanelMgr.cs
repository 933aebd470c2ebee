/*
 * Asks UIWindowManager to show the power purchase window; it holds no state of its own.
 */
using GALNELOR;

public class BuyPowerPanelMgr : ISingleton<BuyPowerPanelMgr>
{   

    //=========================================================
    public void ShowBuyPowerPanel()
    {
        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_BUYPOWER_PANEL);       
    } 
 
}
