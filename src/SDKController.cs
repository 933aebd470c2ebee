/*
 * Connects the Unity game to native Android code and to several SDKs. It reads device details from
 * the Android activity, reports level, currency and click events to the DataEye analytics SDK, and
 * starts several payment flows whose results return through the public On... methods. In the main
 * purchase path, MyPayExpend creates an order id, adds the order to OrderList and saves the list
 * to PlayerPrefs under "OldOrderId" before it starts native payment. The success, failure and
 * query callbacks then remove CurOrderInfo and rewrite that key. StartQueryPay reloads the stored
 * orders and queries them one at a time, and each query result triggers the next query.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GALNELOR;
public class OrdinalComparer : IComparer<string>
{
    /// <summary>
    /// Compares raw UTF-16 code units instead of using culture rules, so "B" (66) sorts before "a"
    /// (97); the sign of the result is whatever string.CompareOrdinal returns.
    /// </summary>
    public int Compare(string x, string y)
    {
        return string.CompareOrdinal(x, y);
    }
}
/// <summary>
/// Holds the pending-order state and the SDK switches; every native call fetches the current
/// activity from com.unity3d.player.UnityPlayer and calls a Java method on it by name.
/// </summary>
public class SDKController : MonoSingleton<SDKController>
{
    /// <summary>
    /// Set by MyPayExpend to the product id of the latest purchase request.
    /// </summary>
    private string PayCode_ = string.Empty;
    /// <summary>
    /// Set by MyPayExpend; OnPaySuccessed and OnIosPayResult do nothing while it is null, otherwise
    /// they call its PayCompleteHandleEvent.
    /// </summary>
    private PayInterface PayWindow_;
    /// <summary>
    /// Filled by OnPayInfo, one slot per line of the native reply, in line order; GetPayInfo treats
    /// a null first slot as "details not loaded yet".
    /// </summary>
    private PayItemInfo[] PayInfo_ = new PayItemInfo[6];
    /// <summary>
    /// The order now being paid or queried. The success, failure and query callbacks remove exactly
    /// this object from OrderList, so it must refer to the order the native side is answering for.
    /// </summary>
    private OrderInfoProduct CurOrderInfo = new OrderInfoProduct();
    //存放订单状态为支付中的订单
    public List<OrderInfoProduct> OrderList = new List<OrderInfoProduct>();


    /// <summary>
    /// These switches are public fields, so Unity serializes them and they can be changed in the
    /// Inspector; each one that is checked below gates the calls of its SDK, and all default to
    /// true.
    /// </summary>
    public bool bEnableDataEyeSDK = true;		//DataEyeSDK开关
    public bool bEnableDataEyeDebugMode = true;	//DataEye调试模式开关
    public bool bEnableLog = true;			//Log的开关
    public bool bEnableYomobAd = true;		//有米广告的开关
    public bool bEnableYiDongMM = true;
    public bool bEnableWoPaiSDK = true;		//沃计费SDK开关
    public bool bEnableBaiduSDK = true;		//百度上传SDK开关
    public bool bEnableYSKJSDK = true;		//银神计费开关
    public bool bEnableWoH5 = true;		//wo h5 支付验证
	public bool bEnableOppo = true;		//Oppo  pay
	public bool bEnableXiaoAo=  true;   //Xiao ao  Pay
    public bool bEnable4399 = true;     //4399
    public bool bEnableDorsaVik = true;
    public bool bEanbleTellFare = true;
	/// <summary>
	/// Written only by OnReceiveIOSVersion, and only with a non-empty value.
	/// </summary>
	[HideInInspector]
	public string strIOSVersion = string.Empty;

    /// <summary>
    /// Equipment information :The unique identifier of each mobile phone Imei  ::
    /// Phone type :The type of mobile phone Model  ::
    /// Mobile phone brand (manufacturers) :Type mobile phone manufacturer Brand  ::
    /// SIM Card unique Imsi  ::
    /// Cellular network server :So the use of SIM Card of the mobile phone network service providers : China Mobile CMCC / China Unicom UNICOM /China Telecom TEL
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> dictPhoneInfo = new Dictionary<string, string>();


    void OnEnable()
    {
        // Unity runs OnEnable before Start, so the logging switch is applied before any SDK setup
        // below writes logs.
        FYDebug.Enable = bEnableLog;
    }


    void Start()
    {
		//如果启用  WoH5
        if (bEnableWoH5)
        {
            // Runs before the SDK setup, so dictPhoneInfo is filled before anything else in Start
            // runs.
            OnGetMobliePhone();
        }

        //如果启用 DataEye
        if (bEnableDataEyeSDK)
        {
            //初始化DataEye SDK，参数是Data分析应用的appID和渠道ID
            DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", OnGetChannelID());
            // 设置监听器，监听在线参数是否下载完成，"AllScene"和"DCConfigUpdateSuccess"，在监听回调方法中表示监听所有Scene，可根据需求选择指定Scene下载。
            DCConfigParams.setUpdateCallBack("AllScene", "DCConfigUpdateSuccess");
            //调用在线参数更新方法
            DCConfigParams.update();
        }

        //如果启用有米广告
        if (bEnableYomobAd)
        {
            // Runs after the DataEye setup and depends only on its own switch.
            ISingleton<TGSDKManager>.Instance().Initialize();
        }
    }
    /// <summary>
    /// Quit game
    /// </summary>
    public void OnGameQuit()
    {
        //如果已经显示退出界面
        if (ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_EXIT_PANEL))
        {
            // Returning here prevents a second exit panel from opening while one is already
            // active.
            return;
        }

        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_EXIT_PANEL, 1000, true, true);
    }

    #region Android Api 获得手机类型、品牌、串号、sim号等信息

    /// <summary>
    /// Calls the activity's getPhoneInfo and splits the reply on '_'. It needs at least six fields,
    /// in the order brand, model, IMEI, IMSI, number and network server. A reply with fewer fields
    /// throws IndexOutOfRangeException, and a field that itself contains '_' shifts every later
    /// field.
    /// </summary>
    public void OnGetMobliePhone()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string s = jo.Call<string>("getPhoneInfo");//调用安卓方法

        string[] strs = s.Split('_');
        dictPhoneInfo["Brand"] = strs[0];
        dictPhoneInfo["Model"] = strs[1];
        dictPhoneInfo["Imei"] = strs[2];
        dictPhoneInfo["Imsi"] = strs[3];
        string strNum = strs[4];
        // Keeps only the last 11 characters, so a 14-character value loses its first 3; shorter
        // values are stored unchanged.
        dictPhoneInfo["Number"] = strNum.Length > 11 ? strNum.Substring(strNum.Length - 11, 11) : strNum;
        dictPhoneInfo["Server"] = strs[5];

        Debug.Log("====================>get phone Info Brand:" + strs[0]);
        Debug.Log("====================>get phone Info Model:" + strs[1]);
        Debug.Log("====================>get phone Info Imei:" + strs[2]);
        Debug.Log("====================>get phone Info Imsi:" + strs[3]);
        Debug.Log("====================>get phone Info Number:" + strs[4]);
        Debug.Log("====================>get phone Info Server:" + strs[5]);

    }
    #endregion

    // 如果使用沃SDK，通过该方法获得OutTradeNo;如果使用OPPO SDK，通过该方法GetOrderId()
    public string GetOutTradeNo()
    {
        // Timestamp prefix taken from the local clock with the pattern shown; the same recipe
        // builds order ids in MyPayExpend.
        string strTransID = DateTime.Now.ToString("yyyyMMddHHmmssms");
        // Multiplies together each of the 16 GUID bytes plus one. This overflows long and wraps in
        // the default unchecked context, which gives a scrambled value.
        long n = 1;
        foreach (byte i in Guid.NewGuid().ToByteArray())
        {
            n *= ((int)(i) + 1);
        }
        // Appends the current Ticks subtracted from that product, in lowercase hex; a negative
        // difference prints as its 16-digit two's-complement form.
        string strOutTradeNo = strTransID + string.Format("{0:x}", n - DateTime.Now.Ticks);

        return strOutTradeNo;
    }
    // 参数加密
    public string GetStrMd5(string ConvertString)
    {
        // Hashes the UTF-8 bytes with MD5 and returns 32 uppercase hex characters, two per byte,
        // so byte 0x0a becomes "0A"; a null input throws in GetBytes.
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] t = System.Text.Encoding.UTF8.GetBytes(ConvertString);
        t = md5.ComputeHash(t);
        StringBuilder sb = new StringBuilder();    
        foreach (var temp in t)
        {
            sb.Append(temp.ToString("x2").ToUpper());
        }
        return sb.ToString();
    }
    // 参数转换成键值对
    public string GetParaStr(IDictionary<string, string> ArrayOfStrings)
    {
        // dictionary sort on key
        var sortedDict = ArrayOfStrings.OrderBy(key => key.Key, new OrdinalComparer());
		// Rebuilds the pairs in ordinal key order, so the loop joins {b=2, a=1} as "a=1&b=2&";
		// values are not URL-encoded.
		ArrayOfStrings =  sortedDict.ToDictionary(keyItem => keyItem.Key, valueItem => valueItem.Value);
        StringBuilder param = new StringBuilder();
        foreach (var post in ArrayOfStrings)
        {
            param.Append(post.Key + "=" + post.Value + "&");
        }
        // The trailing '&' is removed here; an empty dictionary gives an empty string.
        string strPara = param.ToString().TrimEnd('&');// 删除末尾多余的"&"
        return strPara;
    }
    // 参数转换成WWWForm
    public WWWForm GetParaForm(IDictionary<string, string> ArrayOfStrings)
    {
        // Uses the same ordinal key sort as GetParaStr, but each pair becomes a form field instead
        // of part of a joined string.
        WWWForm form = new WWWForm();
     
        // dictionary sort on key
		
		var sortedDict = ArrayOfStrings.OrderBy(key => key.Key, new OrdinalComparer());
        ArrayOfStrings = sortedDict.ToDictionary(keyItem => keyItem.Key, valueItem => valueItem.Value);

        foreach (var post in ArrayOfStrings)
        {
            form.AddField(post.Key, post.Value);
        }

        return form;       
    }
    #region DataEye

    //关卡开始         active
    public void LevelBeginDataEye()
    {
        // Every DataEye method returns at once when bEnableDataEyeSDK is false, so callers need
        // not check the switch themselves.
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        //设置关卡开始
        DCLevels.begin(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID + "_" + ISingleton<UserInfoMgr>.Instance().CurrLevelID);
        FYDebug.Log("关卡开始" + ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID + "_" + ISingleton<UserInfoMgr>.Instance().CurrLevelID);
    }

    //关卡通关         victory
    public void LevelCompleteDataEye()
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // The level key is the chapter id and level id joined by '_', so chapter 2 level 5 gives
        // "2_5"; begin, complete and fail build the same key from UserInfoMgr, so the current
        // level must not change between them.
        DCLevels.complete(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID + "_" + ISingleton<UserInfoMgr>.Instance().CurrLevelID);
        FYDebug.Log("关卡通关" + ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID + "_" + ISingleton<UserInfoMgr>.Instance().CurrLevelID);
    }

    //关卡失败         defeat
    public void LevelFailDataEye(string strReason)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // The failure reason is passed on to DCLevels.fail as given.
        DCLevels.fail(ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID + "_" + ISingleton<UserInfoMgr>.Instance().CurrLevelID, strReason);
        FYDebug.Log("关卡失败" + ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID + "_" + ISingleton<UserInfoMgr>.Instance().CurrLevelID);
    }


    //破产钻石数  InvalidAccount 钻石数（玩家钻石数为0）
    /// <summary>
    /// num为设置的钻石最新结余
    /// </summary>
    public void SetDiamondNumDataEye()
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Reports the current diamond total from UserInfoMgr as the balance under the diamond
        // currency name.
        DCCoin.setCoinNum(ISingleton<UserInfoMgr>.Instance().Diamond, "钻石");
        FYDebug.Log("设置钻石：" + ISingleton<UserInfoMgr>.Instance().Diamond + "钻石");
    }

    /// <summary>
    /// reason为事件，amount为获得数，left为结余
    /// </summary>
    public void GainDiamondDataEye(string strReason, int nGainNum, int LeftNum)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Amount and balance are passed straight through; nothing here computes LeftNum, so
        // callers must supply the balance after the change.
        DCCoin.gain(strReason, "钻石", nGainNum, LeftNum);
        FYDebug.Log("获得钻石：" + strReason + "钻石" + nGainNum + LeftNum);
    }

    /// <summary>
    /// reason为事件，amount为消耗数，left为结余
    /// </summary>
    public void LostDiamondDataEye(string strReason, int nLostNum, int LeftNum)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        DCCoin.lost(strReason, "钻石", nLostNum, LeftNum);
        FYDebug.Log("消耗钻石：" + strReason + "钻石" + nLostNum + LeftNum);
    }



    //破产体力数  
    /// <summary>
    /// num为设置的体力为最新结余
    /// </summary>
    public void SetPowerNumDataEye()
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Follows the same pattern as the diamond methods, using the Power total and the power
        // currency name.
        DCCoin.setCoinNum(ISingleton<UserInfoMgr>.Instance().Power, "体力");
        FYDebug.Log("设置体力数：" + ISingleton<UserInfoMgr>.Instance().Power + "体力");
    }

    /// <summary>
    /// reason为事件，amount为获得数，left为结余
    /// </summary>
    public void GainPowerDataEye(string strReason, int nGainNum, int LeftNum)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        DCCoin.gain(strReason, "体力", nGainNum, LeftNum);
        FYDebug.Log("获得体力：" + strReason + "体力" + nGainNum + LeftNum);       
    }

    /// <summary>
    /// reason为事件，amount为消耗数，left为结余
    /// </summary>
    public void LostPowerDataEye(string strReason, int nLostNum, int LeftNum)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Reports a loss with the caller's amount and balance under the power currency name.
        DCCoin.lost(strReason, "体力", nLostNum, LeftNum);
        FYDebug.Log("消耗体力：" + strReason + "体力" + nLostNum + LeftNum);
    }





    //破产 星星数量
    /// <summary>
    /// num为设置的星星数量最新结余
    /// </summary>
    public void SetStarNumDataEye()
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Follows the same pattern, using the Star total and the star currency name.
        DCCoin.setCoinNum(ISingleton<UserInfoMgr>.Instance().Star, "星星");
        FYDebug.Log("设置星星数：" + ISingleton<UserInfoMgr>.Instance().Star + "星星");
    }

    /// <summary>
    /// reason为事件，amount为获得数，left为结余
    /// </summary>
    public void GainStarDataEye(string strReason, int nGainNum, int LeftNum)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        DCCoin.gain(strReason, "星星", nGainNum, LeftNum);
        FYDebug.Log("获得星星：" + strReason + "星星" + nGainNum + LeftNum);       
    }

    /// <summary>
    /// reason为事件，amount为消耗数，left为结余
    /// </summary>
    public void LostStarDataEye(string strReason, int nLostNum, int LeftNum)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Reports a loss with the caller's amount and balance under the star currency name.
        DCCoin.lost(strReason, "星星", nLostNum, LeftNum);
        FYDebug.Log("消耗星星：" + strReason + "星星" + nLostNum + LeftNum);
    }



    // 成功支付
    /// <summary>
    /// strOrderId为订单号，strIapId为商品ID，strPaymentType为支付方式，nCurrencyAmount为买入数
    /// </summary>
    public void PaySuccessDataEye(string strOrderId, string strIapId, double nCurrencyAmount, string strPaymentType)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // The currency code is fixed to CNY; the amount is passed on unchanged.
        DCVirtualCurrency.paymentSuccess(strOrderId, strIapId, nCurrencyAmount, "CNY", strPaymentType);
        FYDebug.Log("支付成功：" + strOrderId + strIapId + nCurrencyAmount + "CNY" + strPaymentType);
    }


    // 自定义事件
    public void CustomEventStatDE(CustomEventStatDEType type, string strExt = "")
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Each case sends one fixed event name. strExt is appended only for Achievement,
        // ClickUseHero, ClickBuyHero, ClickBuyDiamond and ClickAddDiamond; Album, and any value
        // without a case, sends nothing.
        switch (type)
        {
            case CustomEventStatDEType.Achievement:
                DCEvent.onEvent("完成成就" + strExt);
                FYDebug.Log("完成成就" + strExt);
                break;

            case CustomEventStatDEType.Album:
                break;

            case CustomEventStatDEType.ClickSkipCutScenes:
                DCEvent.onEvent("单击跳过片头按钮");
                FYDebug.Log("单击跳过片头按钮");
                break;

            case CustomEventStatDEType.ClickOpenBook:
                DCEvent.onEvent("单击翻开书本按钮");
                FYDebug.Log("单击翻开书本按钮");
                break;

            case CustomEventStatDEType.ClickUseHero:
                DCEvent.onEvent("单击使用角色按钮：" + strExt);
                FYDebug.Log("单击使用角色按钮：" + strExt);
                break;
            case CustomEventStatDEType.ClickBuyHero:
                DCEvent.onEvent("单击购买角色按钮：" + strExt);
                FYDebug.Log("单击购买角色按钮：" + strExt);
                break;
            case CustomEventStatDEType.ClickBuyDiamond:
                DCEvent.onEvent("单击购买钻石按钮：" + strExt);
                FYDebug.Log("单击购买钻石按钮：" + strExt);
                break;

            case CustomEventStatDEType.ClickPausePanelContinue:
                DCEvent.onEvent("单击暂停界面继续按钮");
                FYDebug.Log("单击暂停界面继续按钮");
                break;
            case CustomEventStatDEType.ClickPausePanelRestart:
                DCEvent.onEvent("单击暂停界面重新开始按钮");
                FYDebug.Log("单击暂停界面重新开始按钮");
                break;
            case CustomEventStatDEType.ClickPausePanelExitLevel:
                DCEvent.onEvent("单击暂停界面退出关卡按钮");
                FYDebug.Log("单击暂停界面退出关卡按钮");
                break;

            case CustomEventStatDEType.ClickAddPower:
                DCEvent.onEvent("单击补充体力按钮");
                FYDebug.Log("单击补充体力按钮");
                break;
            case CustomEventStatDEType.ClickAddDiamond:
                DCEvent.onEvent("单击补充钻石按钮" + strExt);
                FYDebug.Log("单击补充钻石按钮" + strExt);
                break;

            case CustomEventStatDEType.ClickExitPanelOk:
                DCEvent.onEvent("单击退出界面确认按钮");
                FYDebug.Log("单击退出界面确认按钮");
                break;
            case CustomEventStatDEType.ClickExitPanelCancel:
                DCEvent.onEvent("单击退出界面取消按钮");
                FYDebug.Log("单击退出界面取消按钮");
                break;

            case CustomEventStatDEType.ClickLoginReward:
                DCEvent.onEvent("单击登录奖励界面领取按钮");
                FYDebug.Log("单击登录奖励界面领取按钮");
                break;
        }
    }

    // 参数监听器的方法
    void DCConfigUpdateSuccess(string msg)
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Start registers this method's name with DCConfigParams, so renaming the method breaks
        // that link; only the update-complete message leads to reading the parameters.
        if (msg.Equals(DCConfigParams.DATAEYE_CONFIG_PARAMS_UPDATE_COMPLETE))
        {
            DCConfigGetValue();
        }
    }

    // 获取DataEye SDK在线参数的值
    void DCConfigGetValue()
    {
        if (!bEnableDataEyeSDK)
        {
            return;
        }
        // Reads paymode with a default of 1 and writes it to the log.
        FYDebug.Log("DataEye在线参数 paymode = " + DCConfigParams.getParameterInt("paymode", 1));
    }
    #endregion
    // sdk补单功能开启
    public void StartQueryPay()
    {

        //初始化支付信息
        InitPayInfo();

        // The stored text holds "orderId,productId;" entries, the format written by
        // GetOldOrderStr.
        string str = PlayerPrefs.GetString("OldOrderId", string.Empty);
        Logger.Info("OldOrderId处理：" + str);
        if (str != string.Empty)
        {
            string[] arrOrder = str.Split(';');
            // The loop stops one element short because the trailing ';' leaves an empty last
            // element; an entry without a ',' throws IndexOutOfRangeException.
            for (int i = 0; i < arrOrder.Length - 1; i++)
            {

                OrderInfoProduct oip = new OrderInfoProduct();
                oip.mOederId = arrOrder[i].Split(',')[0];
                oip.mProductId = arrOrder[i].Split(',')[1];
                Logger.Info("订单漏单处理：" + oip.mOederId);
                OrderList.Add(oip);
            }

        }
        else
        {
            // If nothing is stored, there is nothing to recover and no query is made.
            return;
        }
        //查询订单
        if (OrderList.Count == 0)
        {
            return;
        }
        // Only the first order with an id is queried here; OnQueryPaySuccessed moves on to the
        // next one, so queries run one at a time with CurOrderInfo set to the order being queried.
        foreach (OrderInfoProduct oip in OrderList)
        {
            if (oip == null || oip.mOederId == string.Empty)
            {
                continue;
            }

            CurOrderInfo = oip;
            MyQueryPay(oip.mOederId);
            break;
        }

    }
    //组成订单号字符串
    public string GetOldOrderStr()
    {
        // An empty list gives an empty string. Ids or product ids containing ',' or ';' would not
        // survive the round trip through StartQueryPay.
        string str = string.Empty;
        foreach (OrderInfoProduct oip in OrderList)
        {
            str += (oip.mOederId + "," + oip.mProductId + ";");
        }
        Logger.Info("订单字符串str:" + str);
        return str;
    }

    //查询支付信息
    private void InitPayInfo()
    {
        // Does nothing until InitSDKProduct reports that it is initialized; PayInfo_ itself is
        // filled only by OnPayInfo.
        if (!InitSDKProduct.getInstance().GetBoolInit())
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null)
        {
            jo.Call("GetPayInfo");//调用安卓方法
        }
    }

   /// <summary>
   /// 谷歌漏单处理
   /// </summary>
    public void MyQueryPay(string orderId)
    {
        //查询漏单
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Asks the activity's MyQueryPayment about a single order; OnQueryPaySuccessed acts on
        // CurOrderInfo, so callers here set CurOrderInfo first.
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null)
        {
            jo.Call("MyQueryPayment", orderId);//调用安卓方法
        }

    }

    //支付

    public void MyPayExpend(string productId, PayInterface pi)
    {
        Logger.Info("MyPayExpend-->productId:" + productId);

        PayCode_ = productId;

        PayWindow_ = pi;

        // Builds the order id the same way as GetOutTradeNo: a timestamp followed by the hex of
        // the wrapped GUID product minus Ticks.
        this.CurOrderInfo.mOederId = DateTime.Now.ToString("yyyyMMddHHmmssms");
        CurOrderInfo.mProductId = productId;

        long n = 1;
        foreach (byte i in Guid.NewGuid().ToByteArray())
        {
            n *= ((int)(i) + 1);
        }
        CurOrderInfo.mOederId += string.Format("{0:x}", n - DateTime.Now.Ticks);
        // The order is listed and saved before the native call, so an order interrupted by a crash
        // or kill is still in PlayerPrefs for StartQueryPay.
        OrderList.Add(CurOrderInfo);

        PlayerPrefs.SetString("OldOrderId", GetOldOrderStr());
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jo != null)
        {
            jo.Call("MyPayStart", productId, CurOrderInfo.mOederId);//调用安卓方法
        }
    }

    public void OnPaySuccessed(string strx)
    {
        // With no pay window set, the order stays both in OrderList and in PlayerPrefs.
        if (PayWindow_ == null)
        {
            return;
        }
        PayWindow_.PayCompleteHandleEvent();

        // Removing the order and saving again keeps the stored list the same as OrderList.
        this.OrderList.Remove(CurOrderInfo);
        PlayerPrefs.SetString("OldOrderId", GetOldOrderStr());
    }
    public void OnPayFaled(string strx)
    {
        // A failed order is dropped instead of being kept for recovery.
        this.OrderList.Remove(CurOrderInfo);
        PlayerPrefs.SetString("OldOrderId", GetOldOrderStr());
    }

    public void OnQueryPaySuccessed(string strx)//返回code
    {
        Logger.Info("U3d漏单处理：" + CurOrderInfo.mProductId);
        // A code of 1 means the order was paid. Any other integer skips the reward, and
        // non-numeric text throws before the order is removed.
        if (int.Parse(strx) == 1)
        {

            Logger.Info("U3d漏单处理成功！");


            Dictionary<int, BuyDiamondConfig> dictBuyDiamond = ISingleton<BuyDiamondConfigMgr>.Instance().GetBuyDiamondConfigDict();
            // The product id with every "100" removed is the BuyDiamondConfig key, so "1003" gives
            // 3; a key that is not in the dictionary throws KeyNotFoundException.
            int n = int.Parse(CurOrderInfo.mProductId.Replace("100", string.Empty));
            {
                GetInfo info = new GetInfo();
                // The amount shown adds the base count and the bonus, so nNum 60 with nGive 6
                // gives 66.
                info.nNum = dictBuyDiamond[n].nNum + dictBuyDiamond[n].nGive;
                info.eType = GetPropType.kDiamond;

                List<GetInfo> listInfo = new List<GetInfo>();
                listInfo.Add(info);

                ISingleton<GetPanelMgr>.Instance().ShowGetPanel(listInfo, null);
            }
        }


        // The order is removed and the list saved whatever the code, so each order is queried once
        // per pass over the list.
        this.OrderList.Remove(CurOrderInfo);
        PlayerPrefs.SetString("OldOrderId", GetOldOrderStr());

        if (OrderList.Count == 0)
        {
            return;
        }
        // Starts the next pending query, which chains through OrderList until it is empty.
        foreach (OrderInfoProduct oip in OrderList)
        {
            if (oip == null || oip.mOederId == string.Empty)
            {
                continue;
            }

            CurOrderInfo = oip;
            MyQueryPay(oip.mProductId);
            break;
        }
    }

    //处理商品信息
    public void OnPayInfo(string info)
    {
        // Every '\n'-separated line must hold six ';'-separated fields: product id, price text,
        // numeric amount, currency code, title and description. Line i fills PayInfo_[i], and a
        // line with fewer fields or a non-numeric amount throws.
        if (info.Equals(string.Empty))
        {
            return;
        }
        string[] strInfo = info.Split('\n');
        Debug.Log(info + "长度" + strInfo.Length);
        for (int i = 0; i < strInfo.Length; i++)
        {
            string[] strTemp = strInfo[i].Split(';');
            PayInfo_[i] = new PayItemInfo();
            PayInfo_[i].productId = strTemp[0];
            PayInfo_[i].price = strTemp[1];
            PayInfo_[i].price_amount = double.Parse(strTemp[2]);
            PayInfo_[i].price_currency_code = strTemp[3];
            PayInfo_[i].title = strTemp[4];
            PayInfo_[i].description = strTemp[5];
        }

    }


    //商品信息
    public PayItemInfo GetPayInfo(string productId)//产品ID
    {
        // A null first slot means OnPayInfo has not run yet. The method then requests the details
        // again and returns null, so callers must handle null and ask again later.
        if (PayInfo_[0] == null)
        {
            InitPayInfo();//没有取到支付信息
            return null;
        }

        // Searches in order for an exact product-id match, skipping null slots; if nothing matches
        // it returns null.
        for (int i = 0; i < PayInfo_.Length; i++)
        {
            if (PayInfo_[i] != null && PayInfo_[i].productId.Equals(productId))
            {
                return PayInfo_[i];
            }
        }
        return null;
    }
    #region Ios支付相关

    public void OnIosPayRequest(int nItemId, PayInterface pi)
    {
    }

    public void OnIosPayResult(string str)
    {
        // A result of 0 is ignored and any other integer completes the pay window; non-numeric
        // text throws.
        int nType = int.Parse(str);
        if (nType == 0)
        {
            return;
        }
        if (PayWindow_ == null)
        {
            return;
        }
        PayWindow_.PayCompleteHandleEvent();
    }

    public void OnIosComment()
    {

    }

    //评论完成回调
    public void OnIosCommentResult(string str)
    {
        // Any callback marks the player as having commented; the string argument is not read.
        ISingleton<UserInfoMgr>.Instance().bIsCommented = 1;
    }

    public void OnIosShareInGame(string strContent)
    {

    }
    #endregion

    #region  沃计费

    /// <summary>
    /// Holds the callback from the latest OnWoPaiPay; each new request replaces it, and only the
    /// success handler invokes it.
    /// </summary>
    GALNELOR.Action callbackWoPai;
    public void OnWoPaiPay(string strId, string strName, string strMoney, string strDesc, GALNELOR.Action callback)
    {
        if (bEnableWoPaiSDK)
        {
            callbackWoPai = callback;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnWoPaiPay", strId, strName, strMoney, strDesc);//调用安卓方法
        }
    }

    public void OnWoPaiPaySuccessed(string strId)
    {
        if (bEnableWoPaiSDK)
        {
            // The id is parsed only for the log, but a non-numeric id throws before the callback
            // can run.
            int nId = int.Parse(strId);
            Debug.Log("============================>PayCallback Successed id = " + nId);

            if (callbackWoPai != null)
            {
                callbackWoPai();
            }

        }
    }

    public void OnWoPaiPayFailed(string strId)
    {
        if (bEnableWoPaiSDK)
        {
            int nId = int.Parse(strId);
            // A failure is only logged; the stored callback is neither invoked nor cleared.
            Debug.Log("============================>PayCallback Failed id = " + nId);
        }
    }
    #endregion

    #region 银神计费
    /// <summary>
    /// Holds the callback from the latest OnYSKJPay; it is replaced by each new request and invoked
    /// only on success.
    /// </summary>
    GALNELOR.Action callbackYSKJ;
    public void OnYSKJPay(string strMoney, GALNELOR.Action callback)
    {
        if (bEnableYSKJSDK)
        {
            callbackYSKJ = callback;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnYSKJPay", strMoney);//调用安卓方法
        }
    }
    public void OnYSKJPaySuccess(string strId)
    {
        if (bEnableYSKJSDK)
        {
            // As with the other payment handlers, a non-numeric id throws here and the callback is
            // skipped.
            int nId = int.Parse(strId);
            Debug.Log("============================>PayCallback Successed id = " + nId);

            if (callbackYSKJ != null)
            {
                callbackYSKJ();
            }


        }
    }
    public void OnYSKJPayFailed(string strId)
    {
        if (bEnableYSKJSDK)
        {
            int nId = int.Parse(strId);
            Debug.Log("============================>PayCallback Failed id = " + nId);
        }
    }
    #endregion

    #region  WoH5 Verification
    public void OnWoH5Pay(int nId, System.Action callback)
    {
        if (bEnableWoH5)
        {
            // Verification is handed to IdentifyPanelMgr together with the caller's callback;
            // nothing is stored in this class.
            ISingleton<IdentifyPanelMgr>.Instance().ShowIdentifyPanel(nId, callback);
        }

    }

    #endregion

	#region Oppo Pay
	/// <summary>
	/// Holds the callback from the latest OnOPPOPay; it is invoked only by OnOPPOPaySuccess.
	/// </summary>
	GALNELOR.Action callbackOPPO;
	public void OnOPPOPay(string strName,int nAmount,GALNELOR.Action callback){
		if(bEnableOppo){
			callbackOPPO = callback;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The amount is passed to the Java method as an int, next to the product name.
			jo.Call("OnOPPOPay",strName,nAmount);//调用安卓方法
		}
	}
	public void OnOPPOPaySuccess(string resultMsg){
		if(bEnableOppo){
			Debug.Log("============================>PayCallback Successed resultMsg = " + resultMsg);
			
			if (callbackOPPO != null)
			{
				callbackOPPO();
			}
		}
	}
	public void OnOPPOPayFailed(string resultMsg){
		if(bEnableOppo){
			// A failure is only logged, and the stored callback stays in place.
			Debug.Log("============================>PayCallback Failed resultMsg = " + resultMsg);
		}	
	}
	
	public void OnOppoExit(){
		if(bEnableOppo){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Hands the exit flow to native code; the Unity side does nothing else here.
			jo.Call("OnOPPOExit");//调用安卓方法
		}	
	}
	#endregion
	#region Xiao ao Pay
	/// <summary>
	/// Holds the callback from the latest OnXiaoAoPay; it is invoked only by OnXiaoAoPaySuccess.
	/// </summary>
	GALNELOR.Action callbackXiaoAo;
	public void OnXiaoAoPay(int nAmount,string strName,string strProductId,GALNELOR.Action callback){
        if (bEnableXiaoAo)
        {
			callbackXiaoAo = callback;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Packs amount, name and product id into one '_'-joined string, so 6, "Gem" and "p1"
			// give "6_Gem_p1"; a name containing '_' adds extra fields.
			string paydata = nAmount.ToString()+"_"+strName+"_"+strProductId;
			jo.Call("OnXiaoAoPay",paydata);//调用安卓方法
		}
	}
	public void OnXiaoAoPaySuccess(string resultMsg){
		if(bEnableXiaoAo){
			Debug.Log("============================>PayCallback Successed resultMsg = " + resultMsg+callbackXiaoAo);
			
			if (callbackXiaoAo!= null)
			{
				callbackXiaoAo();
			}
		}
	}
	public void OnXiaoAoPayFailed(string resultMsg){
		if(bEnableXiaoAo){
			// A failure is only logged, and the stored callback stays in place.
			Debug.Log("============================>PayCallback Failed resultMsg = " + resultMsg);
		}	
	}
	
	public void OnXiaoAoExit(){
		if(bEnableXiaoAo){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("OnXiaoAoExit");//调用安卓方法
		}	
	}
	#endregion

    //打开金手指
	public void OnOpenGoldFingerCallback(string str)
	{
	    if (str != string.Empty)
		{
	        // "1" turns the flag on and any other integer turns it off; empty text leaves it
	        // unchanged, and non-numeric or null text throws.
	        bool b = int.Parse(str) == 1;
			ISingleton <UserInfoMgr>.Instance().bGoldFinger = b;
		}
	}

	//ios相应获取版本官网，通过获取版本号，比较不同版本应用下载相应的官网
	public void OnReceiveIOSVersion(string _strVersion){
		
		// Empty or null input keeps the previous version string.
		if (!string.IsNullOrEmpty(_strVersion)) {
			this.strIOSVersion = _strVersion;
		}
		
	}

    public string OnGetChannelID()
    {
        // A fixed channel id, which Start passes to the DataEye initialization.
        return "Android";
    }
}
