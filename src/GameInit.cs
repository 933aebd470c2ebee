/*
 * Runs game startup. Init shows splash panels chosen by SDK flags, then starts loading, and the
 * loading callback starts SceneConfig. Each config's completion event loads the next one in a
 * fixed chain that ends in InitAllCoreManagers. That method broadcasts the all-config event,
 * migrates saved data and reports totals to the SDK. The all-config event starts sound, sound
 * completion starts UI, and the loading panel completes once all three flags are set. The
 * constructor subscribes the listeners and RemoveListener drops them.
 */
using System;
using System.Collections.Generic;
using ArkCrossEngine;
using DY_UNITYSDK_WRAPPER;
using LitJson;
using GALNELOR;
using UnityEngine;

public class GameInit
{
	/// <summary>
	/// The object must be built before Init runs so that no completion event is missed.
	/// </summary>
	public GameInit()
	{
		Messenger.AddListener(this.ResConfigDownLoadCallBack, SystemEventType.EN_ALLCONFIG_RESCOURSE_COMPLETE);
		Messenger.AddListener(this.SoundComplete, SystemEventType.EN_SOUND_COMPLETE);
		Messenger.AddListener(this.UIComplete, SystemEventType.EN_UI_RESCOURSE_COMPLETE);
		Messenger.AddListener<object>(this.OnConfigComplete, SystemEventType.EN_CONFIG_COMPLETE);
	}

	public void RemoveListener()
	{
		Messenger.RemoveListener(this.ResConfigDownLoadCallBack, SystemEventType.EN_ALLCONFIG_RESCOURSE_COMPLETE);
		Messenger.RemoveListener(this.SoundComplete, SystemEventType.EN_SOUND_COMPLETE);
		Messenger.RemoveListener(this.UIComplete, SystemEventType.EN_UI_RESCOURSE_COMPLETE);
		Messenger.RemoveListener<object>(this.OnConfigComplete, SystemEventType.EN_CONFIG_COMPLETE);
	}

	public bool Init()
	{
		// The flags are cleared so that a repeated Init waits for all three stages again.
		this._bInitConfig = false;
		this._bInitSound = false;
		this._bInitUI = false;
		// The first SDK flag wins. It plays two splash panels in a row before loading, while the
		// second flag plays only the later panel. Every branch ends in the same StartLoading call,
		// whose callback begins the config chain.
		if (SDKController.GetSingleton().bEnable4399)
		{
			ISingleton<SplashPanelMgr>.Instance().ShowSplashPanel("4399", delegate()
			{
				ISingleton<SplashPanelMgr>.Instance().ShowSplashPanel("dorsavik", delegate()
				{
					ISingleton<LoadingPanelMgr>.Instance().StartLoading(100, delegate()
					{
						ISingleton<SceneConfig>.Instance().LoadResource();
					}, UIWindowID.EN_UIWID_CUTSCENES_PANEL, false, false);
				});
			});
		}
		else if (SDKController.GetSingleton().bEnableDorsaVik)
		{
			ISingleton<SplashPanelMgr>.Instance().ShowSplashPanel("dorsavik", delegate()
			{
				ISingleton<LoadingPanelMgr>.Instance().StartLoading(100, delegate()
				{
					ISingleton<SceneConfig>.Instance().LoadResource();
				}, UIWindowID.EN_UIWID_CUTSCENES_PANEL, false, false);
			});
		}
		else
		{
			ISingleton<LoadingPanelMgr>.Instance().StartLoading(100, delegate()
			{
				ISingleton<SceneConfig>.Instance().LoadResource();
			}, UIWindowID.EN_UIWID_CUTSCENES_PANEL, false, false);
		}
		// Init returns true on every path.
		return true;
	}

	/// <summary>
	/// Each config reports EN_CONFIG_COMPLETE with itself, and its type picks the next config to
	/// load, so loading is strictly sequential from SceneConfig to ChestNormalConfigMgr. A type not
	/// in this list starts nothing. To insert a config, point its predecessor's branch at it and
	/// add a branch for it.
	/// </summary>
	private void OnConfigComplete(object config)
	{
		if (config is SceneConfig)
		{
			ISingleton<EnemyConfig>.Instance().LoadResource();
		}
		else if (config is EnemyConfig)
		{
			ISingleton<GoodsConfig>.Instance().LoadResource();
		}
		else if (config is GoodsConfig)
		{
			ISingleton<NatureConfig>.Instance().LoadResource();
		}
		else if (config is NatureConfig)
		{
			ISingleton<EffectConfig>.Instance().LoadResource();
		}
		else if (config is EffectConfig)
		{
			ISingleton<HeroConfig>.Instance().LoadResource();
		}
		else if (config is HeroConfig)
		{
			ISingleton<HeroAbilityConfigMgr>.Instance().LoadResource();
		}
		else if (config is HeroAbilityConfigMgr)
		{
			ISingleton<SelectHeroConfigMgr>.Instance().LoadResource();
		}
		else if (config is SelectHeroConfigMgr)
		{
			ISingleton<SelectLevelConfigMgr>.Instance().LoadResource();
		}
		else if (config is SelectLevelConfigMgr)
		{
			ISingleton<SoundConfig>.Instance().LoadResource();
		}
		else if (config is SoundConfig)
		{
			ISingleton<BuyDiamondConfigMgr>.Instance().LoadResource();
		}
		else if (config is BuyDiamondConfigMgr)
		{
			ISingleton<BuyPowerConfigMgr>.Instance().LoadResource();
		}
		else if (config is BuyPowerConfigMgr)
		{
			ISingleton<LoginRewardConfigMgr>.Instance().LoadResource();
		}
		else if (config is LoginRewardConfigMgr)
		{
			ISingleton<AchievementConfigMgr>.Instance().LoadResource();
		}
		else if (config is AchievementConfigMgr)
		{
			ISingleton<InstanceConfigMgr>.Instance().LoadResource();
		}
		else if (config is InstanceConfigMgr)
		{
			ISingleton<PathConfigMgr>.Instance().LoadResource();
		}
		else if (config is PathConfigMgr)
		{
			ISingleton<DropOutConfigMgr>.Instance().LoadResource();
		}
		else if (config is DropOutConfigMgr)
		{
			ISingleton<AlbumConfigMgr>.Instance().LoadResource();
		}
		else if (config is AlbumConfigMgr)
		{
			ISingleton<ChestConfigMgr>.Instance().LoadResource();
		}
		else if (config is ChestConfigMgr)
		{
			ISingleton<FragmentNumConfigMgr>.Instance().LoadResource();
		}
		else if (config is FragmentNumConfigMgr)
		{
			ISingleton<FragmentTypeConfigMgr>.Instance().LoadResource();
		}
		else if (config is FragmentTypeConfigMgr)
		{
			ISingleton<KeyConfigMgr>.Instance().LoadResource();
		}
		else if (config is KeyConfigMgr)
		{
			ISingleton<ChapterConfigMgr>.Instance().LoadResource();
		}
		else if (config is ChapterConfigMgr)
		{
			ISingleton<ChestDetailConfigMgr>.Instance().LoadResource();
		}
		else if (config is ChestDetailConfigMgr)
		{
			ISingleton<LevelLinesConfig>.Instance().LoadResource();
		}
		else if (config is LevelLinesConfig)
		{
			ISingleton<ChestNormalConfigMgr>.Instance().LoadResource();
		}
		else if (config is ChestNormalConfigMgr)
		{
			// Core managers start only after the last config, ChestNormalConfigMgr, reports.
			this.InitAllCoreManagers();
		}
	}

	public bool InitAllCoreManagers()
	{
		Logger.Info("InitAllCoreManagers");
		// This broadcast is the event ResConfigDownLoadCallBack listens for, which sets
		// _bInitConfig and starts sound.
		Messenger.Broadcast(SystemEventType.EN_ALLCONFIG_RESCOURSE_COMPLETE);
		this.CheckUpVersionUpdate();
		SDKController.GetSingleton().SetDiamondNumDataEye();
		SDKController.GetSingleton().SetPowerNumDataEye();
		SDKController.GetSingleton().SetStarNumDataEye();
		return true;
	}

	private void ResConfigDownLoadCallBack()
	{
		Logger.Info("ResConfigDownLoadCallBack");
		this._bInitConfig = true;
		// The stages chain: config completion starts sound, and sound completion (below) starts
		// UI.
		ISingleton<GameControl>.Instance().InitSound();
	}

	private void SoundComplete()
	{
		this._bInitSound = true;
		// UI loading begins only once sound is done. The all-flags check appears in both handlers,
		// so completion fires whichever handler runs last.
		ISingleton<UIWindowManager>.Instance().InitUI();
		if (this._bInitConfig && this._bInitUI && this._bInitSound)
		{
			ISingleton<LoadingPanelMgr>.Instance().LoadCompleted(null);
		}
	}

	private void UIComplete()
	{
		this._bInitUI = true;
		if (this._bInitConfig && this._bInitUI && this._bInitSound)
		{
			ISingleton<LoadingPanelMgr>.Instance().LoadCompleted(null);
		}
	}

	public void EnterLevel(int LevelID)
	{
		ISingleton<GameControl>.Instance().LoadLevel(1, LevelID);
	}

	/// <summary>
	/// Runs the migration only when the saved version is empty or, compared component by component
	/// as numbers, below Application.version.
	/// Level data is rebuilt from the current config, and saved entries are kept only for level IDs
	/// the config still has.
	/// </summary>
	private void CheckUpVersionUpdate()
	{
		string version = Application.version;
		if (ISingleton<UserInfoMgr>.Instance().strVersion.Equals(string.Empty) || new Version(ISingleton<UserInfoMgr>.Instance().strVersion) < new Version(version))
		{
			JsonData levelData = ISingleton<UserInfoMgr>.Instance().LevelData;
			// The saved level data is already held in memory before its key is deleted.
			PlayerPrefs.DeleteKey("LevelData");
			JsonData levelDataConfig = ISingleton<SelectLevelConfigMgr>.Instance().GetLevelDataConfigJD();
			for (int i = 0; i < levelData.Count; i++)
			{
				foreach (KeyValuePair<string, JsonData> keyValuePair in levelData)
				{
					// Keys are parsed as ints. Entries with ID 0, or with an ID the config no
					// longer has, are dropped.
					int levelID = int.Parse(keyValuePair.Key);
					if (keyValuePair.Key != null && levelID != 0 && levelDataConfig.ContainsKey(levelID.ToString()))
					{
						levelDataConfig[levelID.ToString()] = levelData[levelID.ToString()];
					}
				}
			}
			// The config copy, with the saved entries merged in, becomes LevelData and is written
			// back under the same key.
			ISingleton<UserInfoMgr>.Instance().LevelData = levelDataConfig;
			PlayerPrefs.SetString("LevelData", ISingleton<UserInfoMgr>.Instance().LevelData.ToJson());
			// An empty version is checked first so Version never sees it. strVersion is a dotted
			// version, such as "1.3" or "1.3.2". At 1.3 or below, chapter state is read as a plain
			// bool list.
			if (ISingleton<UserInfoMgr>.Instance().strVersion.Equals(string.Empty) || new Version(ISingleton<UserInfoMgr>.Instance().strVersion) <= new Version("1.3"))
			{
				string chapterState = PlayerPrefs.GetString("ChapterState", string.Empty);
				PlayerPrefs.DeleteKey("ChapterState");
				if (chapterState != string.Empty)
				{
					List<bool> chapterList = JsonMapper.ToObject<List<bool>>(chapterState);
					// The old list has four chapters and maps onto five. Old index 1 fills both
					// chapters 1 and 2, and old indexes 2 and 3 move to 3 and 4. For example,
					// [true,true,false,false] gives chapters 0 to 4 as true,true,true,false,false.
					ISingleton<UserInfoMgr>.Instance().SetChapterState(0, chapterList[0]);
					ISingleton<UserInfoMgr>.Instance().SetChapterState(1, chapterList[1]);
					ISingleton<UserInfoMgr>.Instance().SetChapterState(2, chapterList[1]);
					ISingleton<UserInfoMgr>.Instance().SetChapterState(3, chapterList[2]);
					ISingleton<UserInfoMgr>.Instance().SetChapterState(4, chapterList[3]);
				}
			}
			// Saves from versions above 1.3 hold ChapterUnlockInfo entries, each restored by its
			// chapter number. Both branches delete ChapterState and rebuild it through
			// SetChapterState.
			if (!string.IsNullOrEmpty(ISingleton<UserInfoMgr>.Instance().strVersion) && new Version(ISingleton<UserInfoMgr>.Instance().strVersion) > new Version("1.3"))
			{
				string chapterState = PlayerPrefs.GetString("ChapterState", string.Empty);
				PlayerPrefs.DeleteKey("ChapterState");
				if (chapterState != string.Empty && JsonMapper.ToObject<List<ChapterUnlockInfo>>(chapterState) != null)
				{
					List<ChapterUnlockInfo> unlockList = JsonMapper.ToObject<List<ChapterUnlockInfo>>(chapterState);
					for (int j = 0; j < unlockList.Count; j++)
					{
						ISingleton<UserInfoMgr>.Instance().SetChapterState(unlockList[j].nChapter, unlockList[j].bUnlock);
					}
				}
			}
			// Storing the current version makes the migration run once per upgrade.
			ISingleton<UserInfoMgr>.Instance().strVersion = version;
		}
		// This grant sits outside the version check. The 150 diamonds are given once, guarded by
		// bPresentDiamond.
		if (!ISingleton<UserInfoMgr>.Instance().bPresentDiamond)
		{
			ISingleton<UserInfoMgr>.Instance().Diamond += 150;
			ISingleton<UserInfoMgr>.Instance().bPresentDiamond = true;
		}
	}

	/// <summary>
	/// The three completion flags are set by their handlers and cleared by Init.
	/// </summary>
	private bool _bInitConfig;

	private bool _bInitSound;

	private bool _bInitUI;
}
