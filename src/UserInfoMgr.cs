using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's save data. CheckData loads it from PlayerPrefs the first time and then runs the
/// checks that depend on the date; changes stay in memory until SaveData writes them all.
/// </summary>
public class UserInfoMgr : ISingleton<UserInfoMgr>
{
	// The login reward runs over 7 days, the month card over 30 daily rewards.
	private const int kSignInDays = 7;
	private const int kMonthCardDays = 30;
	// Package 6 is the month card (GiftPanelMgr.GiftType.kMonthCardPackage).
	private const int kMonthCardPackageID = 6;

	private static System.Random _random = new System.Random();

	private bool _bLoaded = false;

	// Saved data.
	private string _strVersion;
	private JsonData _jdLevelData;
	private List<ChapterUnlockInfo> _listChapterState;
	private int _nDiamond;
	private int _nPower;
	private int _nKey;
	private int _nStar;
	private bool _bCanGetFreeKey;
	private bool _bPresentDiamond;
	private int _nRechargeTotal;
	private int _nFeederLevelCount;
	private int _nIsBuyPowerReward;
	private string _strPowerRewardDay;
	private int _nMonthRewardCount;
	private string _strMonthRewardDay;
	private int _nSignInDays;
	private string _strSignInDay;
	private List<HeroOwnInfo> _listHeroOwnInfo;
	private int[] _nUsingHeroArray;
	private List<PropInfo> _listPropInfo;
	private Dictionary<string, AlbumInfo> _dictAlbumState;
	private Dictionary<string, int> _dictAchievementState;
	private Dictionary<string, int> _dictPackageState;
	private List<int> _listBossLevel;
	private List<int> _listUpgradeAbility;
	private bool _bNeedShowNewbieGuideUI;
	private Dictionary<string, bool> _dictNewbieGuideUIStep;

	// Kept for this run only.
	private int _nCurrSelectChapterID = 1;
	private List<GetInfo> _listOpenChestThings = new List<GetInfo>();

	public UserInfoMgr()
	{
		InitDefault();
	}

	#region 读取与保存

	/// <summary>
	/// Called at start and whenever the game gets focus. The save is read only the first time, so
	/// changes not yet saved are kept; a month card whose 30 rewards are all taken ends here.
	/// </summary>
	public void CheckData()
	{
		if (!_bLoaded)
		{
			LoadData();
			_bLoaded = true;
		}

		if (GetPackageIDState(kMonthCardPackageID) == AchievementGetType.kAlreadyGet && _nMonthRewardCount >= kMonthCardDays)
		{
			_dictPackageState[kMonthCardPackageID.ToString()] = (int)AchievementGetType.kCanGet;
			_nMonthRewardCount = 0;
		}
	}

	/// <summary>
	/// Writes every saved value to PlayerPrefs and then to disk.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetString("Version", _strVersion);
		// JsonData.ToJson keeps the text of its first call, so a changed level record is written
		// through a fresh writer.
		JsonWriter writer = new JsonWriter();
		_jdLevelData.ToJson(writer);
		PlayerPrefs.SetString("LevelData", writer.ToString());
		PlayerPrefs.SetString("ChapterState", JsonMapper.ToJson(_listChapterState));
		PlayerPrefs.SetInt("Diamond", _nDiamond);
		PlayerPrefs.SetInt("Power", _nPower);
		PlayerPrefs.SetInt("Key", _nKey);
		PlayerPrefs.SetInt("Star", _nStar);
		PlayerPrefs.SetInt("CanGetFreeKey", _bCanGetFreeKey ? 1 : 0);
		PlayerPrefs.SetInt("PresentDiamond", _bPresentDiamond ? 1 : 0);
		PlayerPrefs.SetInt("RechargeTotal", _nRechargeTotal);
		PlayerPrefs.SetInt("FeederLevelCount", _nFeederLevelCount);
		PlayerPrefs.SetInt("IsBuyPowerReward", _nIsBuyPowerReward);
		PlayerPrefs.SetString("PowerRewardDay", _strPowerRewardDay);
		PlayerPrefs.SetInt("MonthRewardCount", _nMonthRewardCount);
		PlayerPrefs.SetString("MonthRewardDay", _strMonthRewardDay);
		PlayerPrefs.SetInt("SignInDays", _nSignInDays);
		PlayerPrefs.SetString("SignInDay", _strSignInDay);
		PlayerPrefs.SetString("HeroOwnInfo", JsonMapper.ToJson(_listHeroOwnInfo));
		PlayerPrefs.SetString("UsingHero", JsonMapper.ToJson(_nUsingHeroArray));
		PlayerPrefs.SetString("PropInfo", JsonMapper.ToJson(_listPropInfo));
		PlayerPrefs.SetString("AlbumState", JsonMapper.ToJson(_dictAlbumState));
		PlayerPrefs.SetString("AchievementState", JsonMapper.ToJson(_dictAchievementState));
		PlayerPrefs.SetString("PackageState", JsonMapper.ToJson(_dictPackageState));
		PlayerPrefs.SetString("BossLevel", JsonMapper.ToJson(_listBossLevel));
		PlayerPrefs.SetString("UpgradeAbility", JsonMapper.ToJson(_listUpgradeAbility));
		PlayerPrefs.SetInt("NeedShowNewbieGuideUI", _bNeedShowNewbieGuideUI ? 1 : 0);
		PlayerPrefs.SetString("NewbieGuideUIStep", JsonMapper.ToJson(_dictNewbieGuideUIStep));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Wipes the save back to a new player's and writes it. Level data comes straight from the
	/// level config and the version is the current one, so no migration runs at the next start.
	/// </summary>
	public void Reset()
	{
		InitDefault();
		_strVersion = Application.version;
		_jdLevelData = ISingleton<SelectLevelConfigMgr>.Instance().GetLevelDataConfigJD();
		GetOrAddLevelRecord(1)["canplay"] = true;
		SaveData();
	}

	private void LoadData()
	{
		InitDefault();
		_strVersion = PlayerPrefs.GetString("Version", _strVersion);
		string strLevelData = PlayerPrefs.GetString("LevelData", string.Empty);
		if (strLevelData != string.Empty)
		{
			_jdLevelData = JsonMapper.ToObject(strLevelData);
		}
		_listChapterState = LoadJson("ChapterState", _listChapterState);
		_nDiamond = PlayerPrefs.GetInt("Diamond", _nDiamond);
		_nPower = PlayerPrefs.GetInt("Power", _nPower);
		_nKey = PlayerPrefs.GetInt("Key", _nKey);
		_nStar = PlayerPrefs.GetInt("Star", _nStar);
		_bCanGetFreeKey = PlayerPrefs.GetInt("CanGetFreeKey", _bCanGetFreeKey ? 1 : 0) == 1;
		_bPresentDiamond = PlayerPrefs.GetInt("PresentDiamond", _bPresentDiamond ? 1 : 0) == 1;
		_nRechargeTotal = PlayerPrefs.GetInt("RechargeTotal", _nRechargeTotal);
		_nFeederLevelCount = PlayerPrefs.GetInt("FeederLevelCount", _nFeederLevelCount);
		_nIsBuyPowerReward = PlayerPrefs.GetInt("IsBuyPowerReward", _nIsBuyPowerReward);
		_strPowerRewardDay = PlayerPrefs.GetString("PowerRewardDay", _strPowerRewardDay);
		_nMonthRewardCount = PlayerPrefs.GetInt("MonthRewardCount", _nMonthRewardCount);
		_strMonthRewardDay = PlayerPrefs.GetString("MonthRewardDay", _strMonthRewardDay);
		_nSignInDays = PlayerPrefs.GetInt("SignInDays", _nSignInDays);
		_strSignInDay = PlayerPrefs.GetString("SignInDay", _strSignInDay);
		_listHeroOwnInfo = LoadJson("HeroOwnInfo", _listHeroOwnInfo);
		_nUsingHeroArray = LoadJson("UsingHero", _nUsingHeroArray);
		_listPropInfo = LoadJson("PropInfo", _listPropInfo);
		_dictAlbumState = LoadJson("AlbumState", _dictAlbumState);
		_dictAchievementState = LoadJson("AchievementState", _dictAchievementState);
		_dictPackageState = LoadJson("PackageState", _dictPackageState);
		_listBossLevel = LoadJson("BossLevel", _listBossLevel);
		_listUpgradeAbility = LoadJson("UpgradeAbility", _listUpgradeAbility);
		_bNeedShowNewbieGuideUI = PlayerPrefs.GetInt("NeedShowNewbieGuideUI", _bNeedShowNewbieGuideUI ? 1 : 0) == 1;
		_dictNewbieGuideUIStep = LoadJson("NewbieGuideUIStep", _dictNewbieGuideUIStep);
	}

	private T LoadJson<T>(string strKey, T defaultValue)
	{
		string strJson = PlayerPrefs.GetString(strKey, string.Empty);
		if (strJson == string.Empty)
		{
			return defaultValue;
		}
		return JsonMapper.ToObject<T>(strJson);
	}

	/// <summary>
	/// A new player: the three starting heroes owned and in use, chapter 1 open, level 1 playable,
	/// full power, a free key, no diamonds (GameInit adds the 150 gift once). The empty version
	/// makes GameInit build the level data from the config at the first start.
	/// </summary>
	private void InitDefault()
	{
		_strVersion = string.Empty;
		_jdLevelData = new JsonData();
		_jdLevelData.SetJsonType(JsonType.Object);
		GetOrAddLevelRecord(1)["canplay"] = true;
		_listChapterState = new List<ChapterUnlockInfo>();
		SetChapterState(1, true);
		_nDiamond = 0;
		_nPower = 10;
		_nKey = 0;
		_nStar = 0;
		_bCanGetFreeKey = true;
		_bPresentDiamond = false;
		_nRechargeTotal = 0;
		_nFeederLevelCount = 0;
		_nIsBuyPowerReward = 0;
		_strPowerRewardDay = string.Empty;
		_nMonthRewardCount = 0;
		_strMonthRewardDay = string.Empty;
		_nSignInDays = 0;
		_strSignInDay = string.Empty;
		_listHeroOwnInfo = new List<HeroOwnInfo>();
		_nUsingHeroArray = new int[] { 1001, 1002, 1003 };
		for (int i = 0; i < _nUsingHeroArray.Length; i++)
		{
			HeroOwnInfo info = new HeroOwnInfo();
			info.nHeroID = _nUsingHeroArray[i];
			info.bGet = true;
			_listHeroOwnInfo.Add(info);
		}
		_listPropInfo = new List<PropInfo>();
		_dictAlbumState = new Dictionary<string, AlbumInfo>();
		_dictAchievementState = new Dictionary<string, int>();
		_dictPackageState = new Dictionary<string, int>();
		_listBossLevel = new List<int>();
		_listUpgradeAbility = new List<int>();
		_bNeedShowNewbieGuideUI = true;
		_dictNewbieGuideUIStep = new Dictionary<string, bool>();
	}

	private static string GetToday()
	{
		return DateTime.Now.ToString("yyyyMMdd");
	}

	#endregion

	#region 基础数据

	/// <summary>
	/// The game version the save was last migrated to; empty for a new player.
	/// </summary>
	public string strVersion
	{
		get { return _strVersion; }
		set { _strVersion = value; }
	}

	public int Diamond
	{
		get { return _nDiamond; }
		set { _nDiamond = value; }
	}

	public int Power
	{
		get { return _nPower; }
		set { _nPower = value; }
	}

	/// <summary>
	/// Boss-level tickets.
	/// </summary>
	public int Key
	{
		get { return _nKey; }
		set { _nKey = value; }
	}

	/// <summary>
	/// Total of the best stars of all levels; SetLevelData adds each improvement.
	/// </summary>
	public int Star
	{
		get { return _nStar; }
		set { _nStar = value; }
	}

	/// <summary>
	/// The free key may be taken; cleared when it is taken.
	/// </summary>
	public bool CanGetFreeKey
	{
		get { return _bCanGetFreeKey; }
		set { _bCanGetFreeKey = value; }
	}

	/// <summary>
	/// The one-time gift of 150 diamonds was given.
	/// </summary>
	public bool bPresentDiamond
	{
		get { return _bPresentDiamond; }
		set { _bPresentDiamond = value; }
	}

	/// <summary>
	/// Real money paid so far, in yuan.
	/// </summary>
	public int nRechargeTotal
	{
		get { return _nRechargeTotal; }
		set { _nRechargeTotal = value; }
	}

	/// <summary>
	/// Side levels won, counted for the achievements 7 to 12.
	/// </summary>
	public int nFeederLevelCount
	{
		get { return _nFeederLevelCount; }
		set { _nFeederLevelCount = value; }
	}

	/// <summary>
	/// 1 once the play package (10 power every day) was bought.
	/// </summary>
	public int bIsBuyPowerReward
	{
		get { return _nIsBuyPowerReward; }
		set { _nIsBuyPowerReward = value; }
	}

	/// <summary>
	/// Today's 10 power of the play package is not taken yet. Setting false records today.
	/// </summary>
	public bool CanRewardPower
	{
		get { return _strPowerRewardDay != GetToday(); }
		set { _strPowerRewardDay = value ? string.Empty : GetToday(); }
	}

	/// <summary>
	/// Month-card days rewarded; 30 minus this is the days left.
	/// </summary>
	public int MonthRewradCount
	{
		get { return _nMonthRewardCount; }
		set { _nMonthRewardCount = value; }
	}

	/// <summary>
	/// Today's month-card diamonds are not taken yet. Setting false records today.
	/// </summary>
	public bool CanRewardMonthDiamond
	{
		get { return _strMonthRewardDay != GetToday(); }
		set { _strMonthRewardDay = value ? string.Empty : GetToday(); }
	}

	/// <summary>
	/// The whole newbie guide is still to be shown.
	/// </summary>
	public bool NeedShowNewbieGuideUI
	{
		get { return _bNeedShowNewbieGuideUI; }
		set { _bNeedShowNewbieGuideUI = value; }
	}

	/// <summary>
	/// Records whether a group of guide steps still needs showing.
	/// </summary>
	public void SetNewbieGuideUIStepNeedShow(int nStep, bool bNeedShow)
	{
		_dictNewbieGuideUIStep[nStep.ToString()] = bNeedShow;
	}

	/// <summary>
	/// True until the group of guide steps is recorded as shown.
	/// </summary>
	public bool GetNewbieGuideUIStepNeedShow(int nStep)
	{
		bool bNeedShow;
		return !_dictNewbieGuideUIStep.TryGetValue(nStep.ToString(), out bNeedShow) || bNeedShow;
	}

	/// <summary>
	/// Diamonds given for each album piece that is already unlocked.
	/// </summary>
	public int AlbumToDiamond
	{
		get { return 10; }
	}

	/// <summary>
	/// Diamonds given for each fragment of a hero already owned.
	/// </summary>
	public int FragmentToDiamond
	{
		get { return 1; }
	}

	// Set for this run only.
	public bool bGoldFinger { get; set; }

	public int bIsCommented { get; set; }

	public bool bShowResultPanelAd { get; set; }

	public bool bCurFeederLevel { get; set; }

	/// <summary>
	/// Nonzero after coming back from a trial level; set by the level loader.
	/// </summary>
	public int nReturnFromTrailLevel { get; set; }

	#endregion

	#region 签到

	/// <summary>
	/// The login reward of today is not taken yet and days of it remain.
	/// </summary>
	public bool CanSignIn()
	{
		return _strSignInDay != GetToday() && _nSignInDays < kSignInDays;
	}

	/// <summary>
	/// State of login-reward day nDay (1 to 7).
	/// </summary>
	public LoginRewardGetType GetSignIn(int nDay)
	{
		if (nDay <= _nSignInDays)
		{
			return LoginRewardGetType.kGot;
		}
		if (nDay == _nSignInDays + 1 && CanSignIn())
		{
			return LoginRewardGetType.kCanGet;
		}
		return LoginRewardGetType.kCanNotGet;
	}

	/// <summary>
	/// Takes today's login reward: records today and counts the day (the login-reward window).
	/// </summary>
	public void SignIn()
	{
		_strSignInDay = GetToday();
		_nSignInDays++;
	}

	#endregion

	#region 章节与关卡

	/// <summary>
	/// Object keyed by level id; each entry holds "canplay", and once set "passed", "star",
	/// "score" and "lines". Returned live: changes made to it are saved.
	/// </summary>
	public JsonData LevelData
	{
		get { return _jdLevelData; }
		set { _jdLevelData = value; }
	}

	/// <summary>
	/// The chapter chosen on the level screen; 0 is the boss list.
	/// </summary>
	public int CurrSelectChapterID
	{
		get { return _nCurrSelectChapterID; }
		set { _nCurrSelectChapterID = value; }
	}

	/// <summary>
	/// The level being played; set by the level loader.
	/// </summary>
	public int CurrLevelID { get; set; }

	public int MaxChapterID
	{
		get { return ISingleton<ChapterConfigMgr>.Instance().GetMaxChapterID(); }
	}

	/// <summary>
	/// The highest unlocked chapter.
	/// </summary>
	public int NewChapterID
	{
		get
		{
			int nChapter = 0;
			for (int i = 0; i < _listChapterState.Count; i++)
			{
				if (_listChapterState[i].bUnlock && _listChapterState[i].nChapter > nChapter)
				{
					nChapter = _listChapterState[i].nChapter;
				}
			}
			return nChapter;
		}
	}

	public int MaxLevelIDByCurrCID
	{
		get { return GetMaxLevelIDByCID(_nCurrSelectChapterID); }
	}

	public bool GetChapterState(int nChapter)
	{
		for (int i = 0; i < _listChapterState.Count; i++)
		{
			if (_listChapterState[i].nChapter == nChapter)
			{
				return _listChapterState[i].bUnlock;
			}
		}
		return false;
	}

	public void SetChapterState(int nChapter, bool bUnlock)
	{
		for (int i = 0; i < _listChapterState.Count; i++)
		{
			if (_listChapterState[i].nChapter == nChapter)
			{
				_listChapterState[i].bUnlock = bUnlock;
				return;
			}
		}
		ChapterUnlockInfo info = new ChapterUnlockInfo();
		info.nChapter = nChapter;
		info.bUnlock = bUnlock;
		_listChapterState.Add(info);
	}

	/// <summary>
	/// The highest level id of the chapter.
	/// </summary>
	public int GetMaxLevelIDByCID(int nChapter)
	{
		int nMaxLevelID = 0;
		List<SelectLevelConfig> listConfig = ISingleton<SelectLevelConfigMgr>.Instance().GetSelectLevelConfigByCID(nChapter);
		for (int i = 0; i < listConfig.Count; i++)
		{
			if (listConfig[i].nID > nMaxLevelID)
			{
				nMaxLevelID = listConfig[i].nID;
			}
		}
		return nMaxLevelID;
	}

	/// <summary>
	/// Every level of the chapter is passed.
	/// </summary>
	public bool IsPassedAllLevelByCID(int nChapter)
	{
		List<SelectLevelConfig> listConfig = ISingleton<SelectLevelConfigMgr>.Instance().GetSelectLevelConfigByCID(nChapter);
		for (int i = 0; i < listConfig.Count; i++)
		{
			if (!GetLevelPassed(listConfig[i].nID))
			{
				return false;
			}
		}
		return true;
	}

	public bool GetLevelPassed(int nLevelID)
	{
		return GetLevelFlag(nLevelID, "passed");
	}

	public bool GetLevelCanPlay(int nLevelID)
	{
		return GetLevelFlag(nLevelID, "canplay");
	}

	/// <summary>
	/// Best stars earned on the level.
	/// </summary>
	public int GetLevelStar(int nLevelID)
	{
		return GetLevelValue(nLevelID, "star");
	}

	/// <summary>
	/// Records a win: the level is passed, its best stars kept (the gain goes to Star) and the next
	/// level id becomes playable. Ids run on across chapters, so the last level of a chapter opens
	/// the first of the next.
	/// </summary>
	public void SetLevelData(int nLevelID, int nStar)
	{
		int nOldStar = GetLevelStar(nLevelID);
		JsonData record = GetOrAddLevelRecord(nLevelID);
		record["canplay"] = true;
		record["passed"] = true;
		if (nStar > nOldStar)
		{
			record["star"] = nStar;
			_nStar += nStar - nOldStar;
		}
		JsonData next = GetLevelRecord(nLevelID + 1);
		if (next != null)
		{
			next["canplay"] = true;
		}
	}

	public int GetBestScore(int nLevelID)
	{
		return GetLevelValue(nLevelID, "score");
	}

	public void SetBestScore(int nLevelID, int nScore)
	{
		GetOrAddLevelRecord(nLevelID)["score"] = nScore;
	}

	/// <summary>
	/// The path to the level has been drawn once.
	/// </summary>
	public bool GetLevelLines(int nLevelID)
	{
		return GetLevelFlag(nLevelID, "lines");
	}

	public void SetLevelLines(int nLevelID)
	{
		GetOrAddLevelRecord(nLevelID)["lines"] = true;
	}

	/// <summary>
	/// A playable level not yet passed.
	/// </summary>
	public bool IsNewestLevel(int nLevelID)
	{
		return GetLevelCanPlay(nLevelID) && !GetLevelPassed(nLevelID);
	}

	/// <summary>
	/// An unlocked boss level not yet passed.
	/// </summary>
	public bool IsNewestBossLevel(int nLevelID)
	{
		return GetBossLevelUnlock(nLevelID) && !GetLevelPassed(nLevelID);
	}

	public bool GetBossLevelUnlock(int nLevelID)
	{
		return _listBossLevel.Contains(nLevelID);
	}

	public void SetBossLevelState(int nLevelID, bool bUnlock)
	{
		if (bUnlock && !_listBossLevel.Contains(nLevelID))
		{
			_listBossLevel.Add(nLevelID);
		}
		else if (!bUnlock)
		{
			_listBossLevel.Remove(nLevelID);
		}
	}

	/// <summary>
	/// Number of levels passed, for the leaderboard.
	/// </summary>
	public int GetTotalLevelPassed()
	{
		int nCount = 0;
		foreach (string strKey in _jdLevelData.Keys)
		{
			if (GetLevelPassed(int.Parse(strKey)))
			{
				nCount++;
			}
		}
		return nCount;
	}

	/// <summary>
	/// Sum of the best scores of all levels, for the leaderboard.
	/// </summary>
	public int GetTotalScore()
	{
		int nTotal = 0;
		foreach (string strKey in _jdLevelData.Keys)
		{
			nTotal += GetBestScore(int.Parse(strKey));
		}
		return nTotal;
	}

	/// <summary>
	/// Gold finger: every level playable, every chapter and boss level unlocked.
	/// </summary>
	public void OpenAllLevel()
	{
		foreach (string strKey in _jdLevelData.Keys)
		{
			_jdLevelData[strKey]["canplay"] = true;
		}
		foreach (KeyValuePair<int, ChapterConfig> kvp in ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigDict())
		{
			SetChapterState(kvp.Key, true);
		}
		List<SelectLevelConfig> listBoss = ISingleton<SelectLevelConfigMgr>.Instance().GetSelectLevelConfigByCID(0);
		for (int i = 0; i < listBoss.Count; i++)
		{
			SetBossLevelState(listBoss[i].nID, true);
		}
	}

	private JsonData GetLevelRecord(int nLevelID)
	{
		string strID = nLevelID.ToString();
		if (_jdLevelData.ContainsKey(strID))
		{
			return _jdLevelData[strID];
		}
		return null;
	}

	private JsonData GetOrAddLevelRecord(int nLevelID)
	{
		JsonData record = GetLevelRecord(nLevelID);
		if (record == null)
		{
			record = new JsonData();
			record["canplay"] = false;
			_jdLevelData[nLevelID.ToString()] = record;
		}
		return record;
	}

	private bool GetLevelFlag(int nLevelID, string strName)
	{
		JsonData record = GetLevelRecord(nLevelID);
		return record != null && record.ContainsKey(strName) && (bool)record[strName];
	}

	private int GetLevelValue(int nLevelID, string strName)
	{
		JsonData record = GetLevelRecord(nLevelID);
		if (record != null && record.ContainsKey(strName))
		{
			return (int)record[strName];
		}
		return 0;
	}

	#endregion

	#region 英雄

	/// <summary>
	/// The stored record, or a new not-owned one for a hero never recorded.
	/// </summary>
	public HeroOwnInfo GetHeroOwnInfo(int nHeroID)
	{
		for (int i = 0; i < _listHeroOwnInfo.Count; i++)
		{
			if (_listHeroOwnInfo[i].nHeroID == nHeroID)
			{
				return _listHeroOwnInfo[i];
			}
		}
		HeroOwnInfo info = new HeroOwnInfo();
		info.nHeroID = nHeroID;
		info.bGet = false;
		return info;
	}

	public void SetHeroOwnInfo(int nHeroID, HeroOwnInfo info)
	{
		for (int i = 0; i < _listHeroOwnInfo.Count; i++)
		{
			if (_listHeroOwnInfo[i].nHeroID == nHeroID)
			{
				_listHeroOwnInfo[i] = info;
				return;
			}
		}
		_listHeroOwnInfo.Add(info);
	}

	/// <summary>
	/// Number of heroes owned.
	/// </summary>
	public int getHeroOwnCount()
	{
		int nCount = 0;
		for (int i = 0; i < _listHeroOwnInfo.Count; i++)
		{
			if (_listHeroOwnInfo[i].bGet)
			{
				nCount++;
			}
		}
		return nCount;
	}

	/// <summary>
	/// A copy of the team: the hero id in use per SelectHeroType. Callers change the copy and
	/// save it with SetUsingHeroArray.
	/// </summary>
	public int[] GetUsingHeroArray()
	{
		return (int[])_nUsingHeroArray.Clone();
	}

	public void SetUsingHeroArray(int[] nHeroArray)
	{
		_nUsingHeroArray = (int[])nHeroArray.Clone();
	}

	/// <summary>
	/// The team on the trial levels 2001 to 2003: the team in use with the hero on trial in its
	/// type's place.
	/// </summary>
	public int[] GetTrailHeroArray()
	{
		int[] team = GetUsingHeroArray();
		SelectHeroConfig config = ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(nReturnFromTrailLevel);
		if (config != null)
		{
			team[(int)config.eHeroType] = nReturnFromTrailLevel;
		}
		return team;
	}

	/// <summary>
	/// A hero ability that has to be bought is unlocked.
	/// </summary>
	public bool GetUpgradeAbility(int nAbilityID)
	{
		return _listUpgradeAbility.Contains(nAbilityID);
	}

	/// <summary>
	/// Re-checks the achievements for collecting heroes after a hero is gained. The achievement
	/// table has none yet, so there is nothing to mark.
	/// </summary>
	public void reflashHeroAchievement()
	{
	}

	/// <summary>
	/// Gold finger: every hero owned and every ability that needs buying unlocked.
	/// </summary>
	public void OpenAllHero()
	{
		foreach (KeyValuePair<int, SelectHeroConfig> kvp in ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigDict())
		{
			HeroOwnInfo info = GetHeroOwnInfo(kvp.Value.nHeroID);
			info.bGet = true;
			SetHeroOwnInfo(kvp.Value.nHeroID, info);
		}
		List<HeroAbilityConfig> listAbility = ISingleton<HeroAbilityConfigMgr>.Instance().GetHeroAbilityConfigByNeedBuy();
		for (int i = 0; i < listAbility.Count; i++)
		{
			if (!_listUpgradeAbility.Contains(listAbility[i].nID))
			{
				_listUpgradeAbility.Add(listAbility[i].nID);
			}
		}
		reflashHeroAchievement();
	}

	#endregion

	#region 道具与图册

	/// <summary>
	/// The stored prop record (ids 1 cover, 2 magnet, 3 revive, 4 invincible); it is created with 0
	/// the first time, so changes made to it are kept.
	/// </summary>
	public PropInfo GetPropInfo(int nPropID)
	{
		for (int i = 0; i < _listPropInfo.Count; i++)
		{
			if (_listPropInfo[i].nPropID == nPropID)
			{
				return _listPropInfo[i];
			}
		}
		PropInfo info = new PropInfo();
		info.nPropID = nPropID;
		info.nNum = 0;
		_listPropInfo.Add(info);
		return info;
	}

	public void SetPropInfo(int nPropID, PropInfo info)
	{
		for (int i = 0; i < _listPropInfo.Count; i++)
		{
			if (_listPropInfo[i].nPropID == nPropID)
			{
				_listPropInfo[i] = info;
				return;
			}
		}
		_listPropInfo.Add(info);
	}

	/// <summary>
	/// State of piece nPiece of album nAlbum; a new locked, unread one if never set.
	/// </summary>
	public AlbumInfo GetAlbumState(int nAlbum, int nPiece)
	{
		string strKey = nAlbum + "_" + nPiece;
		if (_dictAlbumState.ContainsKey(strKey))
		{
			return _dictAlbumState[strKey];
		}
		return new AlbumInfo();
	}

	public void SetAlbumState(int nAlbum, int nPiece, bool bUnlock, bool bRead = false)
	{
		AlbumInfo info = new AlbumInfo();
		info.bUnlock = bUnlock;
		info.bRead = bRead;
		_dictAlbumState[nAlbum + "_" + nPiece] = info;
	}

	/// <summary>
	/// Picks a random album piece still locked; 0 and 0 when every piece is unlocked.
	/// </summary>
	public void GetRandomAlbum(out int nAlbum, out int nPiece)
	{
		List<int> listAlbum = new List<int>();
		List<int> listPiece = new List<int>();
		AlbumConfigMgr albumConfigMgr = ISingleton<AlbumConfigMgr>.Instance();
		for (int i = 1; i <= albumConfigMgr.GetAlbumCount(); i++)
		{
			for (int j = 1; j <= albumConfigMgr.GetAlbumPiece(i); j++)
			{
				if (!GetAlbumState(i, j).bUnlock)
				{
					listAlbum.Add(i);
					listPiece.Add(j);
				}
			}
		}
		nAlbum = 0;
		nPiece = 0;
		if (listAlbum.Count > 0)
		{
			int nIndex = _random.Next(listAlbum.Count);
			nAlbum = listAlbum[nIndex];
			nPiece = listPiece[nIndex];
		}
	}

	#endregion

	#region 成就与礼包

	public AchievementGetType GetAchievementState(int nID)
	{
		string strKey = nID.ToString();
		if (_dictAchievementState.ContainsKey(strKey))
		{
			return (AchievementGetType)_dictAchievementState[strKey];
		}
		return AchievementGetType.kNoGet;
	}

	/// <summary>
	/// A reward already taken stays taken, though play reports the same achievement again.
	/// </summary>
	public void SetAchievementState(int nID, AchievementGetType eState)
	{
		if (GetAchievementState(nID) == AchievementGetType.kAlreadyGet)
		{
			return;
		}
		_dictAchievementState[nID.ToString()] = (int)eState;
	}

	/// <summary>
	/// State of gift package nID (GiftPanelMgr.GiftType). The seven-day package (1) waits for the
	/// seventh login; the others can be bought until they are.
	/// </summary>
	public AchievementGetType GetPackageIDState(int nID)
	{
		string strKey = nID.ToString();
		if (_dictPackageState.ContainsKey(strKey))
		{
			return (AchievementGetType)_dictPackageState[strKey];
		}
		return nID == 1 ? AchievementGetType.kNoGet : AchievementGetType.kCanGet;
	}

	/// <summary>
	/// A package already taken stays taken (the gift panel marks package 1 claimable each time it
	/// opens); a month card is given back in CheckData when it runs out.
	/// </summary>
	public void SetPackageIDState(int nID, AchievementGetType eState)
	{
		if (GetPackageIDState(nID) == AchievementGetType.kAlreadyGet)
		{
			return;
		}
		_dictPackageState[nID.ToString()] = (int)eState;
	}

	#endregion

	#region 宝箱

	/// <summary>
	/// Rolls a chest: each ChestConfig row of the type gives hero fragments with its probability;
	/// the count comes from FragmentNumConfig and the hero type from FragmentTypeConfig, both
	/// weighted by probability. Nothing is granted here; GetOpenChestThingsList returns the roll.
	/// </summary>
	public void OpenChest(ChestType eChestType)
	{
		_listOpenChestThings = new List<GetInfo>();
		List<ChestConfig> listChest = ISingleton<ChestConfigMgr>.Instance().GetChestConfigListByType(eChestType);
		if (listChest == null)
		{
			return;
		}
		for (int i = 0; i < listChest.Count; i++)
		{
			if (_random.NextDouble() >= listChest[i].fProbability)
			{
				continue;
			}
			FragmentNumConfig numConfig = RandomByProbability(ISingleton<FragmentNumConfigMgr>.Instance().GetFragmentNumConfig(), c => c.fProbability);
			FragmentTypeConfig typeConfig = RandomByProbability(ISingleton<FragmentTypeConfigMgr>.Instance().GetFragmentTypeConfig(), c => c.fProbability);
			List<int> listHeroID = new List<int>();
			foreach (KeyValuePair<int, SelectHeroConfig> kvp in ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigDict())
			{
				if (kvp.Value.eHeroType == typeConfig.eType)
				{
					listHeroID.Add(kvp.Value.nHeroID);
				}
			}
			GetInfo info = new GetInfo();
			info.eType = GetPropType.kFragment;
			info.nNum = numConfig.nNum;
			info.strParam = listHeroID[_random.Next(listHeroID.Count)].ToString();
			_listOpenChestThings.Add(info);
		}
	}

	/// <summary>
	/// What the last OpenChest rolled.
	/// </summary>
	public List<GetInfo> GetOpenChestThingsList(ChestType eChestType)
	{
		return _listOpenChestThings;
	}

	private static T RandomByProbability<T>(Dictionary<int, T> dict, Func<T, float> getProbability) where T : class
	{
		float fTotal = 0;
		foreach (KeyValuePair<int, T> kvp in dict)
		{
			fTotal += getProbability(kvp.Value);
		}
		float fRoll = (float)_random.NextDouble() * fTotal;
		foreach (KeyValuePair<int, T> kvp in dict)
		{
			fRoll -= getProbability(kvp.Value);
			if (fRoll < 0)
			{
				return kvp.Value;
			}
		}
		return null;
	}

	#endregion
}
