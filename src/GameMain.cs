/*
 * Startup component kept across scene loads. Start creates GameInit, whose constructor subscribes
 * its listeners, then sets up modules, language, SDK init and user data before calling Init. The
 * application hooks reload user data on focus, save it on pause and quit, and tear down GameInit
 * and the singletons on destroy.
 */
using System;
using ArkCrossEngine;
using GALNELOR;
using UnityEngine;

public class GameMain : MonoBehaviour
{
	private void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		this.gameInit_ = new GameInit();
		ModuleAgents.Initialize();
		MonoSingleton<SkillEventHelper>.GetSingleton();
		// Frame rate is capped at 30.
		Application.targetFrameRate = 30;
		ISingleton<LocalizationMgr>.Instance().SetLanguageType(this.languageType);
		InitSDKProduct.getInstance().setBoolInit(this.bInitSDK);
		ISingleton<UserInfoMgr>.Instance().CheckData();
		if (!this.gameInit_.Init())
		{
			Logger.i("游戏初始化失败!");
		}
		else
		{
			Logger.i("游戏初始化成功！");
		}
	}

	private void OnDestroy()
	{
		Logger.i("DestroyAll");
		// Listeners are removed before the reference is dropped, so the messenger keeps no
		// handlers of a discarded GameInit.
		this.gameInit_.RemoveListener();
		this.gameInit_ = null;
		ISingleton<UIWindowManager>.Destroy();
		ModuleAgents.Uninitialize();
		MonoSingleton<SkillEventHelper>.SafeRelease();
	}

	public void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			ISingleton<UserInfoMgr>.Instance().CheckData();
		}
	}

	public void OnApplicationPause(bool ispause)
	{
		Logger.i("Pause == " + ispause);
		if (ispause)
		{
			ISingleton<UserInfoMgr>.Instance().SaveData();
		}
	}

	private void OnApplicationQuit()
	{
		Logger.i("OnApplicationQuit");
		ISingleton<UserInfoMgr>.Instance().SaveData();
		// Pending orders are written under OldOrderId only when the order list is non-empty.
		if (SDKController.GetSingleton().OrderList.Count != 0)
		{
			PlayerPrefs.SetString("OldOrderId", SDKController.GetSingleton().GetOldOrderStr());
		}
	}

	private GameInit gameInit_;

	public Transform UIRoot_;

	public LanguageType languageType;

	public bool bInitSDK;
}
