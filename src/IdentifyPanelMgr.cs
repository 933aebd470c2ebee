/*
 * Builds signed WWWForm bodies for two phone flows: a verification-code request followed by a
 * payment, and a pack query followed by a pack recharge. It also opens the two panels that drive
 * them. The Show methods store the item id, title, type and callback on this singleton before
 * queuing a window, and the getPost methods later read that state. Each request is signed the same
 * way: the parameters go through GetParaStr, a key and secret are appended, the result is
 * MD5-hashed and uppercased, and the hash is sent as "sign" alongside the same parameters.
 * getPostIdentifyParams must come before getPostPaymentParams because the payment reuses the trade
 * number the identify call stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 话费充值管理类
/// </summary>
public class IdentifyPanelMgr : ISingleton<IdentifyPanelMgr>
{
    /// <summary>
    /// 当前操作的物品ID
    /// </summary>
    private int nCurItemId;
    /// <summary>
    /// Set by both Show methods; this class only stores it.
    /// </summary>
    public System.Action curCallback;
    /// <summary>
    /// 当前物品的标题
    /// </summary>
    public string strCurTitle = string.Empty;
    /// <summary>
    /// 当前操作的类型
    /// </summary>
    public TellFareType curGetPropType = TellFareType.k10Traffic;

    /// <summary>
    /// Written by getPostIdentifyParams and getPostTellFareParams and read by getPostPaymentParams.
    /// A tellfare call made between an identify and a payment replaces the trade number the payment
    /// will send.
    /// </summary>
    private string sOutTradeNo = string.Empty; //订单ID

    /// <summary>
    /// Static, so it is readable without going through the singleton instance.
    /// </summary>
    public static string strHost = "http://127.0.0.1:8642"; //计费、话费和流量服务器 (the billing and recharge hosts)

    /// <summary>
    /// Used twice in the identify and payment requests: once as the "appKey" parameter and once
    /// after "&amp;key=" in the signing string.
    /// </summary>
    private string appKey = "YOUR_APP_KEY";//appKey
    private string secret = "YOUR_APP_SECRET";//密钥

    //获取话费openId和密钥
    private string strTellFareOpenId = "YOUR_TELLFARE_OPEN_ID";
    /// <summary>
    /// This pair is chosen when (int)curGetPropType is below 5; every other type uses the traffic
    /// pair.
    /// </summary>
    private string strTellFareSecret = "YOUR_TELLFARE_SECRET";

    //获取流量openId和密钥
    private string strTrafficOpenId = "YOUR_TRAFFIC_OPEN_ID";
    private string strTrafficSecret = "YOUR_TRAFFIC_SECRET";

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowIdentifyPanel(int nItemId, System.Action callback)
    {
        // The state is stored before the window is queued, so the panel finds it already set when
        // it calls back into this class.
        nCurItemId = nItemId;
        curCallback = callback;
        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_IDENTIFY_PANEL, 500, true, true);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowBuyTellFarePanel(int nItemId, string strTitle, TellFareType tellType, System.Action callback)
    {
        // curGetPropType set here later decides both the credential pair and the pack code
        // returned by getTellFareCode.
        nCurItemId = nItemId;
        strCurTitle = strTitle;
        curGetPropType = tellType;
        curCallback = callback;
        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_BUY_TELLFARE_PANEL, 500, true, true);
    }

    /// <summary>
    /// 获取验证码参数
    /// </summary>
    /// <param name="strMobile"></param>
    /// <returns></returns>
    public WWWForm getPostIdentifyParams(string strMobile)
    {
        // Each identify request gets a fresh trade number, which is kept for the payment step that
        // follows.
        string outTradeNo = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetOutTradeNo();
        sOutTradeNo = outTradeNo;

        //获取参数字符串
        IDictionary<string, string> oIParam = new Dictionary<string, string>();
        oIParam.Add("mobile", strMobile);
        oIParam.Add("appKey", appKey);
        oIParam.Add("outTradeNo", outTradeNo);
        // An item id with no case in getItemCode sends an empty moNumber, and that empty value is
        // also signed.
        oIParam.Add("moNumber", getItemCode(nCurItemId));
        // The signing input comes from this dictionary, which has no "sign" entry.
        string paramString = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(oIParam);

        //拼接参数
        string appStr = paramString + "&key=" + appKey + "&" + secret;
        //转md5
        string md5 = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetStrMd5(appStr).ToUpper();

        // The same four entries are repeated here so the form carries the signed values plus the
        // uppercased hash.
        IDictionary<string, string> poIParam = new Dictionary<string, string>();
        poIParam.Add("mobile", strMobile);
        poIParam.Add("appKey", appKey);
        poIParam.Add("outTradeNo", outTradeNo);
        poIParam.Add("moNumber", getItemCode(nCurItemId));
        poIParam.Add("sign", md5);
        //参数String
        UnityEngine.Debug.Log("param:=========>" + GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(poIParam));
        WWWForm mTxForm = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaForm(poIParam);

        return mTxForm;
    }

    /// <summary>
    /// 获取充值参数
    /// </summary>
    /// <param name="sVerifyCode"></param>
    /// <param name="strMobile"></param>
    /// <returns></returns>
    public WWWForm getPostPaymentParams(string sVerifyCode, string strMobile)
    {
        // Reuses sOutTradeNo without generating a new one, so it is still the empty string if no
        // identify or tellfare call has run yet.
        string sMobile = strMobile;

        //获取参数字符串
        IDictionary<string, string> oIParam = new Dictionary<string, string>();
        oIParam.Add("mobile", sMobile);
        oIParam.Add("appKey", appKey);
        oIParam.Add("outTradeNo", sOutTradeNo);
        oIParam.Add("verifyCode", sVerifyCode);
        string paramString = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(oIParam);

        //拼接参数
        string appStr = paramString + "&key=" + appKey + "&" + secret;
        //转md5
        string md5 = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetStrMd5(appStr).ToUpper();

        IDictionary<string, string> poIParam = new Dictionary<string, string>();
        poIParam.Add("mobile", sMobile);
        poIParam.Add("appKey", appKey);
        poIParam.Add("outTradeNo", sOutTradeNo);
        poIParam.Add("verifyCode", sVerifyCode);
        poIParam.Add("sign", md5);
        //参数String
        Debug.Log("param:=========>" + GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(poIParam));
        WWWForm mTxForm = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaForm(poIParam);

        return mTxForm;
    }

    /// <summary>
    /// 查询特惠礼包
    /// </summary>
    /// <param name="strMobile"></param>
    /// <returns></returns>
    public WWWForm getPostPhonePackParams(string strMobile)
    {
        string sMobile = strMobile;

        //话费和流量的openId和密钥不同
        string openId = (int)curGetPropType < 5 ? strTellFareOpenId : strTrafficOpenId;
        string secretTell = (int)curGetPropType < 5 ? strTellFareSecret : strTrafficSecret;

        //获取参数字符串
        IDictionary<string, string> oIParam = new Dictionary<string, string>();
        oIParam.Add("mobile", sMobile);
        oIParam.Add("openId", openId);
        string paramString = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(oIParam);

        //拼接参数
        string appStr = paramString + "&key=" + openId + "&" + secretTell;
        //转md5
        string md5 = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetStrMd5(appStr).ToUpper();

        IDictionary<string, string> poIParam = new Dictionary<string, string>();
        poIParam.Add("mobile", sMobile);
        poIParam.Add("openId", openId);
        poIParam.Add("sign", md5);
        //参数String
        Debug.Log("param:=========>" + GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(poIParam));
        WWWForm mTxForm = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaForm(poIParam);

        return mTxForm;
    }

    /// <summary>
    /// 获取特惠礼包充值参数
    /// </summary>
    /// <param name="strPackCode"></param>
    /// <param name="strMobile"></param>
    /// <returns></returns>
    public WWWForm getPostTellFareParams(string strPackCode, string strMobile)
    {
        string sMobile = strMobile;
        string sPackCode = strPackCode;
        // Like the identify call, this overwrites sOutTradeNo, so a later getPostPaymentParams
        // would send this trade number.
        string outTradeNo = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetOutTradeNo();
        sOutTradeNo = outTradeNo;

        // A 14-digit local-clock value from year to second; the same string is both signed and
        // sent.
        string strTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");

        //话费和流量的openId和密钥不同
        string openId = (int)curGetPropType < 5 ? strTellFareOpenId : strTrafficOpenId;
        string secretTell = (int)curGetPropType < 5 ? strTellFareSecret : strTrafficSecret;

        //获取参数字符串
        IDictionary<string, string> oIParam = new Dictionary<string, string>();
        oIParam.Add("mobile", sMobile);
        oIParam.Add("openId", openId);
        oIParam.Add("packCode", sPackCode);
        oIParam.Add("outTradeNo", outTradeNo);
        oIParam.Add("timestamp", strTime);
        string paramString = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(oIParam);

        //拼接参数
        string appStr = paramString + "&key=" + openId + "&" + secretTell;
        //转md5
        string md5 = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetStrMd5(appStr).ToUpper();

        // The insertion order here differs from oIParam, but the hash was already computed from
        // oIParam, so this order does not affect the sign.
        IDictionary<string, string> poIParam = new Dictionary<string, string>();
        poIParam.Add("mobile", sMobile);
        poIParam.Add("openId", openId);
        poIParam.Add("sign", md5);
        poIParam.Add("packCode", sPackCode);
        poIParam.Add("outTradeNo", outTradeNo);
        poIParam.Add("timestamp", strTime);
        //参数String
        Debug.Log("param:=========>" + GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaStr(poIParam));
        WWWForm mTxForm = GALNELOR.MonoSingleton<SDKController>.GetSingleton().GetParaForm(poIParam);

        return mTxForm;
    }

    /// <summary>
    /// 获取指令id
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    private string getItemCode(int nId)
    {
        string strCode = string.Empty;
        // Maps a fixed set of item ids to a code string; any other id falls to default and returns
        // the empty string.
        switch (nId)
        {
            case 1:
                strCode = "28661";
                break;
            case 2:
                strCode = "28673";
                break;
            case 3:
                strCode = "28703";
                break;
            case 4:
                strCode = "28713";
                break;
            case 5:
                strCode = "28736";
                break;
            case 102:
                strCode = "28668";
                break;
            case 103:
                strCode = "28664";
                break;
            case 104:
                strCode = "28724";
                break;
            case 105:
                strCode = "28659";
                break;
            case 1007:
                strCode = "28686";
                break;
            case 1008:
                strCode = "28694";
                break;
            case 1012:
                strCode = "28679";
                break;
            default:
                break;
        }
        return strCode;
    }

    /// <summary>
    /// 电话运营商归属
    /// </summary>
    /// <param name="strMobile"></param>
    /// <returns></returns>
    private int getMobileType(string strMobile)
    {
        // The three patterns are tested in order and the first match wins. For example,
        // "13012345678" matches the first pattern and returns 1. "13212345678" fails the first
        // pattern on its third digit and matches the second, returning 2. The second pattern has
        // no $, so it also accepts longer strings that begin with a matching 11 digits. A number
        // matching none of the patterns returns 0.
        string moble = "^1[3578][01379]\\d{8}$";
        System.Text.RegularExpressions.Regex Regexmoble = new System.Text.RegularExpressions.Regex(moble);

        string Unicom = "^1[34578][01256]\\d{8}";
        System.Text.RegularExpressions.Regex RegexUnicom = new System.Text.RegularExpressions.Regex(Unicom);

        string telecom = "^(1[012345678]\\d{8}|1[345678][012356789]\\d{8})$";
        System.Text.RegularExpressions.Regex Regextelecom = new System.Text.RegularExpressions.Regex(telecom);

        if (Regexmoble.IsMatch(strMobile))
            return 1;
        else if (RegexUnicom.IsMatch(strMobile))
            return 2;
        else if (Regextelecom.IsMatch(strMobile))
            return 3;

        return 0;
    }

    /// <summary>
    /// 获取通讯特惠码归电话类型
    /// </summary>
    /// <param name="strMoblie"></param>
    /// <returns></returns>
    public string getTellFareCode(string strMoblie)
    {
        // For the RMB types the code depends on getMobileType, which may run up to three times per
        // call. A result of 0 leaves the code empty. The traffic types ignore the number entirely,
        // and any unlisted type also returns the empty string.
        string code = string.Empty;
        switch (curGetPropType)
        {
            case TellFareType.k5RMB:
                {
                    if (getMobileType(strMoblie) == 1)
                        code = "cjn6yv2pz75pni14tdya";
                    else if (getMobileType(strMoblie) == 2)
                        code = "r7waxk0pnayolas3epci";
                    else if (getMobileType(strMoblie) == 3)
                        code = "krwfdlnyirnjl56yxbev";
                }
                break;
            case TellFareType.k10RMB:
                {
                    if (getMobileType(strMoblie) == 1)
                        code = "xvmv3wxt6mbo5rsoql16";
                    else if (getMobileType(strMoblie) == 2)
                        code = "cwr70a3juzx5218ltk8p";
                    else if (getMobileType(strMoblie) == 3)
                        code = "27n15lahr0fx50l2ra0w";
                }
                break;
            case TellFareType.k30RMB:
                {
                    if (getMobileType(strMoblie) == 1)
                        code = "gc519snln1qlyf1nlped";
                    else if (getMobileType(strMoblie) == 2)
                        code = "0mfzduk0pnql91uxosyn";
                    else if (getMobileType(strMoblie) == 3)
                        code = "o85pywq4c43l6k4a1qv6";
                }
                break;
            case TellFareType.k50RMB:
                {
                    if (getMobileType(strMoblie) == 1)
                        code = "mnfwexgremqktkarpx4r";
                    else if (getMobileType(strMoblie) == 2)
                        code = "grufn8fuwoupc42tx46e";
                    else if (getMobileType(strMoblie) == 3)
                        code = "686edtszif956mp0ryqr";
                }
                break;
            // Traffic codes are the same for every number, so no mobile check runs here.
            case TellFareType.k10Traffic:
                code = "ds7l7n8db8iouzp2bcll";
                break;
            case TellFareType.k100Traffic:
                code = "bg3q72xinwlsm02zqrcg";
                break;
            case TellFareType.k300Traffic:
                code = "8o214ab3g1knvgc3n69f";
                break;
            case TellFareType.k500Traffic:
                code = "s5wkpezx33ojdn7i8aqs";
                break;
            default:
                break;
        }
        return code;
    }
}
