using UnityEngine;

/// <summary>
/// An enemy placed in the level: its prefab under GameControl.LevelRoot, tagged Enemy. Killing it
/// (EN_KILL_ENEMY) scores and destroys it.
/// </summary>
public class EnemyObject : BaseObject, GameInterface
{
	public EnemyModel Model;

	public EnemyObject(EnemyModel model, Vector3 position, Quaternion rotation, Vector3 scale)
	{
		Model = model;
		Interface_ = this;
		ResourceName = model.PrefabName;
		initPosition = position;
		initRotation = rotation;
		initScale = scale;
		InitObj();
	}

	public virtual void DownloadCompleteHandleEvent()
	{
		Obj.transform.parent = ISingleton<GameControl>.Instance().LevelRoot;
		Obj.transform.localPosition = initPosition;
		Obj.tag = "Enemy";
		Obj.SetActive(true);
	}
}
