using UnityEngine;

/// <summary>
/// Goods placed in the level (GoodsConfig: a gold bar or a star): its prefab, tagged Goods, under
/// GameControl.GoodsRoot. The hero touching it picks it up (PickUp).
/// </summary>
public class GoodsObject : BaseObject, GameInterface
{
	// The GoodsConfig type of a star; other goods only score.
	private const int kStar = 1;
	// While the magnet prop runs, goods that can be picked up within kMagnetRange of the hero fly to
	// it at kMagnetSpeed, and the hero touching them picks them up.
	private const float kMagnetRange = 600f;
	private const float kMagnetSpeed = 800f;
	public GoodsModel Model;

	public GoodsObject(GoodsModel model, Vector3 position, Quaternion rotation, Vector3 scale)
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
		Obj.transform.parent = ISingleton<GameControl>.Instance().GoodsRoot;
		Obj.transform.localPosition = initPosition;
		Obj.SetActive(true);
	}

	public override void Update()
	{
		if (!Model.IsPickup || !HeroSpecialSkillMgr.GetSingleton().IsUsingProp(PropType.kMagnet))
		{
			return;
		}
		Vector3 v3Way = ISingleton<GameDataManager>.Instance().Hero.Obj.transform.position - Obj.transform.position;
		float fStep = kMagnetSpeed * Time.deltaTime;
		if (v3Way.magnitude <= kMagnetRange)
		{
			Obj.transform.position += v3Way.magnitude <= fStep ? v3Way : v3Way / v3Way.magnitude * fStep;
		}
	}

	/// <summary>
	/// Goods that can be picked up score, a star counts one more star, and they are gone for the
	/// rest of the level.
	/// </summary>
	public void PickUp()
	{
		if (IsDelete || !Model.IsPickup)
		{
			return;
		}
		ISingleton<GameDataManager>.Instance().AddScore(Model.Score);
		if (Model.Type == kStar)
		{
			ISingleton<GameDataManager>.Instance().AddStar();
		}
		Destroy();
	}
}
