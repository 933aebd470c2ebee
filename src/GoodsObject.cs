using UnityEngine;

/// <summary>
/// Goods placed in the level (GoodsConfig: a gold bar or a star): its prefab, tagged Goods, under
/// GameControl.GoodsRoot. The hero touching it picks it up (PickUp).
/// </summary>
public class GoodsObject : BaseObject, GameInterface
{
	// The GoodsConfig type of a star; other goods only score.
	private const int kStar = 1;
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
