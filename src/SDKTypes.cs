using UnityEngine;

/// <summary>A window that sells something; the pay SDK's success calls it back.</summary>
public interface PayInterface
{
	void PayCompleteHandleEvent();
}

/// <summary>The custom events sent to DataEye.</summary>
public enum CustomEventStatDEType
{
	Achievement,
	Album,
	ClickSkipCutScenes,
	ClickOpenBook,
	ClickUseHero,
	ClickBuyHero,
	ClickBuyDiamond,
	ClickPausePanelContinue,
	ClickPausePanelRestart,
	ClickPausePanelExitLevel,
	ClickAddPower,
	ClickAddDiamond,
	ClickExitPanelOk,
	ClickExitPanelCancel,
	ClickLoginReward,
}

/// <summary>The SDK log: writes only while enabled.</summary>
public static class FYDebug
{
	private static bool _bEnable;

	public static bool Enable
	{
		set { _bEnable = value; }
	}

	public static void Log(string strMessage)
	{
		if (_bEnable)
		{
			Debug.Log(strMessage);
		}
	}
}

/// <summary>
/// The game's side of the video-ad SDK (Together.TGSDK). Its stand-in has no ad network, so no ad is
/// ever shown and EN_ON_AD_SHOW_COMPLETE, which grants an ad's reward, is never broadcast.
/// </summary>
public class TGSDKManager : ISingleton<TGSDKManager>
{
	public void Initialize()
	{
		Together.TGSDK.Initialize();
	}

	/// <summary>Tells the SDK that a scene offering an ad is shown.</summary>
	public void ShowAdScene(string strSceneId)
	{
		Together.TGSDK.ShowAdScene(strSceneId);
	}

	public void ShowAd(string strSceneId)
	{
		Together.TGSDK.ShowAd(strSceneId);
	}

	public void ReportAdRejected(string strSceneId)
	{
		Together.TGSDK.ReportAdRejected(strSceneId);
	}
}

/// <summary>The phone top-ups sold in the shop: four of credit, then four of data.</summary>
public enum TellFareType
{
	k5RMB = 1,
	k10RMB = 2,
	k30RMB = 3,
	k50RMB = 4,
	k10Traffic = 5,
	k100Traffic = 6,
	k300Traffic = 7,
	k500Traffic = 8,
}
