/*
 * Opens the diamond shop window through UIWindowManager. It also supplies the fixed names and
 * descriptions that BuyDiamondItem passes to the payment SDKs, keyed by pack id 1 to 5.
 */
using GALNELOR;

public class BuyDiamondPanelMgr : ISingleton<BuyDiamondPanelMgr>
{   

    //=========================================================
    public void ShowBuyDiamondPanel()
    {
        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL);       
    }   
    
    //=========================================================================================
    public string GetBuyDiamondName(int nID)
    {
        // An id outside 1 to 5 hits the default case and returns an empty string.
        string strName = string.Empty;
        switch (nID)
        {
            case 1:
                strName = "小袋钻石";
                break;
            case 2:
                strName = "中袋钻石";
                break;
            case 3:
                strName = "大袋钻石";
                break;
            case 4:
                strName = "中箱钻石";
                break;
            case 5:
                strName = "大箱钻石";
                break;
            default:
                break;
        }
        return strName;
    }
    public string GetBuyDiamondDesc(int nID)
    {
        // Uses the same id range as GetBuyDiamondName; any other id gives an empty description.
        string strVal = string.Empty;
        switch (nID)
        {
            case 1:
            strVal = "兑换20颗钻石，即可拥有！";
            break;
            case 2:
            strVal = "兑换60颗钻石，赠送6颗！";
            break;
            case 3:
            strVal = "兑换120颗钻石，赠送36颗！";
            break;
            case 4:
            strVal = "兑换180颗钻石，赠送90颗！";
            break;
            case 5:
            strVal = "兑换300颗钻石，赠送300颗！";
            break;
            default:
            break;
        }
        return strVal;
    }
}
