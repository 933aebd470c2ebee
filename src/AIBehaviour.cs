using UnityEngine;

/// <summary>
/// Sits on the collider of a scene object's prefab and hands its trigger messages to the object
/// (_Interface); the animation event at the end of a clip (AnimationOverCallBack) goes on to _AniInterface.
/// </summary>
public class AIBehaviour : MonoBehaviour
{
	public TriggerEnter2DInterface _Interface;
	public AnimationOverInterface _AniInterface;

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (_Interface != null)
		{
			_Interface.TriggerEnter2D(collider);
		}
	}

	private void OnTriggerStay2D(Collider2D collider)
	{
		if (_Interface != null)
		{
			_Interface.TriggerStay2D(collider);
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (_Interface != null)
		{
			_Interface.TriggerExit2D(collider);
		}
	}

	public void AnimationOverCallBack(string type)
	{
		if (_AniInterface != null)
		{
			_AniInterface.AnimationOverCallBack(type);
		}
	}
}
