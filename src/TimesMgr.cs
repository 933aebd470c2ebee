using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The countdowns TimesMgr runs.</summary>
public enum CountDownType
{
	kKey,	//免费钥匙
}

/// <summary>How TimesMgrItemInfo.TimeToString writes a time: Chinese units or colons, with or without days or hours, padded or not.</summary>
public enum TimesFormatType
{
	kChinese,
	kChineseAddZero,
	kChineseNoDay,
	kChineseNoDayAddZero,
	kColon,
	kColonAddZero,
	kColonNoDay,
	kColonNoDayAddZero,
	kColonNoHour,
	kColonNoHourAddZero,
}

/// <summary>
/// Runs countdowns on real time and tells the callbacks of each type every frame, with bFinish true
/// at zero. The free-key countdown starts when a callback is added while the free key is taken; at
/// zero the free key can be taken again.
/// </summary>
public class TimesMgr : MonoBehaviour
{
	private const long KEY_COUNTDOWN_TIME = 60 * 60 * 1000;	//免费钥匙间隔（毫秒）

	private static TimesMgr _instance;

	private Dictionary<CountDownType, TimesMgrItemInfo> _dictItem = new Dictionary<CountDownType, TimesMgrItemInfo>();
	private Dictionary<CountDownType, List<Action<TimesMgrItemInfo, bool>>> _dictCallback = new Dictionary<CountDownType, List<Action<TimesMgrItemInfo, bool>>>();

	public static TimesMgr Instance()
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("TimesMgr");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<TimesMgr>();
		}
		return _instance;
	}

	/// <summary>
	/// Adds a callback once (adding it again changes nothing) and starts the free-key countdown if
	/// the free key is taken and none runs.
	/// </summary>
	public void AddEventCallback(CountDownType eType, Action<TimesMgrItemInfo, bool> callback)
	{
		if (!_dictCallback.ContainsKey(eType))
		{
			_dictCallback.Add(eType, new List<Action<TimesMgrItemInfo, bool>>());
		}
		if (!_dictCallback[eType].Contains(callback))
		{
			_dictCallback[eType].Add(callback);
		}

		if (eType == CountDownType.kKey && !ISingleton<UserInfoMgr>.Instance().CanGetFreeKey && !_dictItem.ContainsKey(eType))
		{
			_dictItem.Add(eType, new TimesMgrItemInfo(KEY_COUNTDOWN_TIME, null));
		}
	}

	public void RemoveEventCallback(CountDownType eType, Action<TimesMgrItemInfo, bool> callback)
	{
		if (_dictCallback.ContainsKey(eType))
		{
			_dictCallback[eType].Remove(callback);
		}
	}

	void Update()
	{
		long nPass = (long)(Time.unscaledDeltaTime * 1000);
		foreach (CountDownType eType in new List<CountDownType>(_dictItem.Keys))
		{
			TimesMgrItemInfo info = _dictItem[eType];
			info.CalcTotalToEach(Math.Max(0, info.TotalTime - nPass));

			bool bFinish = info.TotalTime <= 0;
			if (bFinish)
			{
				_dictItem.Remove(eType);
				if (eType == CountDownType.kKey)
				{
					ISingleton<UserInfoMgr>.Instance().CanGetFreeKey = true;
				}
			}

			if (_dictCallback.ContainsKey(eType))
			{
				foreach (Action<TimesMgrItemInfo, bool> callback in _dictCallback[eType].ToArray())
				{
					callback(info, bFinish);
				}
			}
		}
	}
}
