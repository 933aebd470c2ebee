/*
 * Config rows and the models built from them: each Struct type holds every column of a row of
 * EffectConfig, EnemyConfig, GoodsConfig or HeroConfig, and each Model constructor copies out only
 * the columns the battle objects read. The copy is shallow, so a model's effectFXs is the same
 * dictionary object as its row's, and a change made through either shows in both. GoodsData stands
 * apart: one dropped item placed in a level, with its own transform.
 */
using System.Collections.Generic;
using GALNELOR;
using UnityEngine;

public enum HeroAttackMode
{
	kMelee,
	kRemote,
}

public enum HeroSpeciality
{
	None,
	Destruction,
}

public enum ChestType
{
	kNormal,
}

public enum SelectHeroType
{
	kMelee = 0,
	kRemote = 1,
	kSpell = 2,
}

/// <summary>One row of EffectConfig.</summary>
public class EffectStruct
{
	public int id;
	public string name;
	public string prefabName;
	public int CharacterId;
	public string MountName;
	public Vector3 MountPosition;
	public float EndTime;
	public int delay;
}

public class EffectModel
{
	public int Id;
	/// <summary>
	/// EffectObject loads this from Prefabs/Effect/, while EnemyObject loads its PrefabName
	/// straight from Prefabs/.
	/// </summary>
	public string PrefabName;
	public int CharacterId;
	public string MountName;
	public Vector3 MountPosition;
	/// <summary>
	/// EffectObject.Update destroys the effect once this many seconds have run; a value of 0 or
	/// below never ends it.
	/// </summary>
	public float EndTime;

	/// <summary>
	/// EffectStruct is a class, so passing null throws NullReferenceException here; the
	/// constructors that take the struct rows cannot be handed null.
	/// </summary>
	public EffectModel(EffectStruct data)
	{
		Id = data.id;
		PrefabName = data.prefabName;
		CharacterId = data.CharacterId;
		MountName = data.MountName;
		MountPosition = data.MountPosition;
		EndTime = data.EndTime;
	}
}

/// <summary>One row of EnemyConfig.</summary>
public struct EnemyStruct
{
	public int id;
	public string name;
	public string prefabName;
	public int type;
	public int damage;
	public int blood;
	public int speed;
	public int score;
	public string describe;
	public Dictionary<OperationStateCode, int> effectFXs;
}

public class EnemyModel
{
	public int Id;
	public string PrefabName;
	public int Score;
	public Dictionary<OperationStateCode, int> effectFXs;

	public EnemyModel(EnemyStruct data)
	{
		Id = data.id;
		PrefabName = data.prefabName;
		Score = data.score;
		effectFXs = data.effectFXs;
	}
}

/// <summary>One row of GoodsConfig.</summary>
public struct GoodsStruct
{
	public int id;
	public string name;
	public string prefabName;
	public int type;
	public int score;
	public bool isDestroy;
	public bool isPickup;
	public bool isPush;
	public string describe;
}

public class GoodsModel
{
	public int Id;
	public string PrefabName;
	public int Type;
	public int Score;
	public bool IsPickup;

	public GoodsModel(GoodsStruct data)
	{
		Id = data.id;
		PrefabName = data.prefabName;
		Type = data.type;
		Score = data.score;
		IsPickup = data.isPickup;
	}
}

/// <summary>One row of HeroConfig.</summary>
public struct HeroStruct
{
	public int id;
	public string name;
	public string prefabName;
	public HeroAttackMode attackMode;
	public HeroSpeciality speciality;
	public int speed;
	public int jump;
	public int skill_1;
	public int skill_2;
	public int skill_3;
	public Dictionary<OperationStateCode, int> effectFXs;
}

public class HeroModel
{
	public int Id;
	public string PrefabName;
	public HeroSpeciality Speciality;
	public Dictionary<OperationStateCode, int> effectFXs;

	public HeroModel(HeroStruct data)
	{
		Id = data.id;
		PrefabName = data.prefabName;
		Speciality = data.speciality;
		effectFXs = data.effectFXs;
	}
}

/// <summary>One dropped item placed in a level.</summary>
public class GoodsData
{
	public int id;
	public Vector3 Position;
	public Quaternion Rotation;
	public Vector3 Scale;
}
