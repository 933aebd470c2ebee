/*
 * Asks UIWindowManager to show the key purchase window.
 */
using GALNELOR;

public class BuyKeyPanelMgr : ISingleton<BuyKeyPanelMgr>
{


    public void ShowBuyKeyPanel()
    {
        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_BUYKEY_PANEL);
    }
}
