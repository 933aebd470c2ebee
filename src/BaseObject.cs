using UnityEngine;

/// <summary>
/// What an object does once its prefab is loaded; BaseObject.InitObj calls it.
/// </summary>
public interface GameInterface
{
	void DownloadCompleteHandleEvent();
}

/// <summary>
/// What an object does with the trigger messages of its prefab, handed on by AIBehaviour.
/// </summary>
public interface TriggerEnter2DInterface
{
	void TriggerEnter2D(Collider2D collider);
	void TriggerStay2D(Collider2D collider);
	void TriggerExit2D(Collider2D collider);
}

/// <summary>
/// What an object does when an animation of its prefab ends, told by AIBehaviour.
/// </summary>
public interface AnimationOverInterface
{
	void AnimationOverCallBack(string type);
}

/// <summary>
/// One object of the battle (hero, enemy, scene object, effect). It is not a component: InitObj
/// loads the prefab named ResourceName from "Prefabs/" and gives it the init transform, then
/// Interface_ places it; GameObjectManager ticks Update every frame of play until Destroy.
/// </summary>
public abstract class BaseObject
{
	public GALNELOR.Actor actor;
	public GameInterface Interface_;
	public string ResourceName = string.Empty;
	public Vector3 initPosition;
	public Quaternion initRotation = Quaternion.identity;
	public Vector3 initScale = Vector3.one;
	// Set once the object leaves its loaded state; GameControl.Reset puts such objects back.
	public bool hasChanged;
	public bool IsDelete;
	protected GameObject Obj_;

	public GameObject Obj
	{
		get { return Obj_; }
	}

	public void InitObj()
	{
		DownLoadResources.Instance().ResourcesDownload("Prefabs/", ResourceName, DownloadComplete);
	}

	private void DownloadComplete(Object asset, DownLoadResult result)
	{
		Obj_ = Object.Instantiate(asset) as GameObject;
		Obj_.transform.localRotation = initRotation;
		Obj_.transform.localScale = initScale;
		Obj_.transform.localPosition = initPosition;
		if (Interface_ != null)
		{
			Interface_.DownloadCompleteHandleEvent();
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Lets a subclass put its own state back when GameControl.Reset restores the object.
	/// </summary>
	public virtual void SetChildProp()
	{
	}

	public virtual void Destroy()
	{
		IsDelete = true;
		if (Obj_ != null)
		{
			Object.Destroy(Obj_);
		}
	}
}
