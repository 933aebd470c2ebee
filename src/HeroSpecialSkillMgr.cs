using System.Collections.Generic;
using GALNELOR;
using UnityEngine;

/// <summary>
/// The battle props in use: each one used runs for kPropTime seconds of play, a second use starts
/// it again. The invincible prop also follows a revive and a lost blood.
/// </summary>
public class HeroSpecialSkillMgr : MonoSingleton<HeroSpecialSkillMgr>
{
	private const float kPropTime = 5f;
	private Dictionary<PropType, float> _dictPropTime = new Dictionary<PropType, float>();

	public void OnCheckUsingProp(PropType eType)
	{
		_dictPropTime[eType] = kPropTime;
	}

	public bool IsUsingProp(PropType eType)
	{
		return _dictPropTime.ContainsKey(eType);
	}

	/// <summary>
	/// Ends every prop, as a new level starts without any.
	/// </summary>
	public override void Release()
	{
		_dictPropTime.Clear();
	}

	private void Update()
	{
		if (ISingleton<GameDataManager>.Instance().IsPauseGame)
		{
			return;
		}
		foreach (PropType eType in new List<PropType>(_dictPropTime.Keys))
		{
			_dictPropTime[eType] -= Time.deltaTime;
			if (_dictPropTime[eType] <= 0f)
			{
				_dictPropTime.Remove(eType);
			}
		}
	}
}
