using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's objects. AddAction puts an object among those ticked each frame of play, ordered
/// by nOrder (equal orders in the order added); an object is added once. Deleted objects leave
/// the list at the next tick. Objects are found by their prefab instance (Obj).
/// </summary>
public class GameObjectManager : ISingleton<GameObjectManager>
{
	private List<BaseObject> _listObject = new List<BaseObject>();
	private List<int> _listOrder = new List<int>();

	public void AddAction(BaseObject obj, int nOrder = 0)
	{
		if (_listObject.Contains(obj))
		{
			return;
		}
		int nIndex = _listOrder.FindLastIndex(n => n <= nOrder) + 1;
		_listObject.Insert(nIndex, obj);
		_listOrder.Insert(nIndex, nOrder);
	}

	public void Update()
	{
		foreach (BaseObject obj in _listObject.ToArray())
		{
			if (!obj.IsDelete)
			{
				obj.Update();
			}
		}
		for (int i = _listObject.Count - 1; i >= 0; i--)
		{
			if (_listObject[i].IsDelete)
			{
				_listObject.RemoveAt(i);
				_listOrder.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Destroys every object, as the level is left.
	/// </summary>
	public void Clear()
	{
		foreach (BaseObject obj in _listObject)
		{
			obj.Destroy();
		}
		_listObject.Clear();
		_listOrder.Clear();
	}

	public List<BaseObject> GetObjectList()
	{
		return _listObject;
	}

	/// <summary>
	/// Null when go is no object's prefab instance (for example a child of one).
	/// </summary>
	public BaseObject GetBaseObject(GameObject go)
	{
		return _listObject.Find(obj => obj.Obj != null && obj.Obj == go);
	}

	public EnemyObject GetEnemyObject(GameObject go)
	{
		return GetBaseObject(go) as EnemyObject;
	}

	public HeroObject GetHeroObject(GameObject go)
	{
		return GetBaseObject(go) as HeroObject;
	}

	public NatureObject GetNatureObject(GameObject go)
	{
		return GetBaseObject(go) as NatureObject;
	}

	public GoodsObject GetGoodsObject(GameObject go)
	{
		return GetBaseObject(go) as GoodsObject;
	}

	public List<HeroObject> GetHeroObjectList()
	{
		List<HeroObject> list = new List<HeroObject>();
		foreach (BaseObject obj in _listObject)
		{
			if (obj is HeroObject)
			{
				list.Add(obj as HeroObject);
			}
		}
		return list;
	}

	/// <summary>
	/// The prefab instance of the hero or enemy whose config id is nID; null when none.
	/// </summary>
	public GameObject FindGameObjectWithId(int nID)
	{
		foreach (BaseObject obj in _listObject)
		{
			HeroObject hero = obj as HeroObject;
			EnemyObject enemy = obj as EnemyObject;
			if ((hero != null && hero.Model.Id == nID) || (enemy != null && enemy.Model.Id == nID))
			{
				return obj.Obj;
			}
		}
		return null;
	}
}
