// Stand-in for the DataEye analytics SDK (DCAgent, DCConfigParams, DCLevels, DCCoin, DCVirtualCurrency, DCEvent): events go to the log; no server, so online parameters never update.
using UnityEngine;

public class DCAgent
{
    static readonly DCAgent instance = new DCAgent();

    public static DCAgent getInstance() { return instance; }

    public void initWithAppIdAndChannelId(string appId, string channelId) { Debug.Log("DataEye init " + appId + " " + channelId); }

    public static void onKillProcessOrExit() { Debug.Log("DataEye exit"); }
}

public static class DCConfigParams
{
    public const string DATAEYE_CONFIG_PARAMS_UPDATE_COMPLETE = "DATAEYE_CONFIG_PARAMS_UPDATE_COMPLETE";

    /// <summary>
    /// The named receiver is dropped and never called in this stub, unlike the SDK, which calls it
    /// when an update of the parameters completes.
    /// </summary>
    public static void setUpdateCallBack(string scene, string method) { }

    public static void update() { }

    public static int getParameterInt(string key, int defaultValue) { return defaultValue; }
}

public static class DCLevels
{
    public static void begin(string levelId) { Debug.Log("DataEye level begin " + levelId); }

    public static void complete(string levelId) { Debug.Log("DataEye level complete " + levelId); }

    public static void fail(string levelId, string reason) { Debug.Log("DataEye level fail " + levelId + " " + reason); }
}

public static class DCCoin
{
    public static void setCoinNum(int num, string coinType) { Debug.Log("DataEye coin " + coinType + " " + num); }

    public static void gain(string reason, string coinType, int gain, int left) { Debug.Log("DataEye gain " + coinType + " " + gain + " " + left); }

    public static void lost(string reason, string coinType, int lost, int left) { Debug.Log("DataEye lost " + coinType + " " + lost + " " + left); }
}

public static class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double amount, string currency, string payType)
    {
        Debug.Log("DataEye payment " + orderId + " " + iapId + " " + amount + " " + currency + " " + payType);
    }
}

public static class DCEvent
{
    public static void onEvent(string eventId) { Debug.Log("DataEye event " + eventId); }
}
