using UnityEngine;

/// <summary>
/// An effect of EffectConfig played once at a place of the level (a local position under
/// GameControl.LevelRoot). It goes once its EndTime has passed; an EndTime of 0 keeps it. An id
/// without a row plays nothing.
/// </summary>
public class EffectObject : BaseObject, GameInterface
{
	private EffectModel _model;
	private float _fTime;

	public EffectObject(int nEffectID, Vector3 position)
	{
		_model = ISingleton<EffectConfig>.Instance().GetEffectByItemID(nEffectID);
		Interface_ = this;
		initPosition = position;
		if (_model == null)
		{
			IsDelete = true;
			return;
		}
		ResourceName = "Effect/" + _model.PrefabName;
		InitObj();
	}

	public void DownloadCompleteHandleEvent()
	{
		Obj.transform.parent = ISingleton<GameControl>.Instance().LevelRoot;
		Obj.transform.localPosition = initPosition;
		Obj.SetActive(true);
	}

	public override void Update()
	{
		_fTime += Time.deltaTime;
		if (_model.EndTime > 0f && _fTime >= _model.EndTime)
		{
			Destroy();
		}
	}
}
