using System.Collections.Generic;
using GALNELOR;
using UnityEngine;

/// <summary>
/// A blast over its object's trigger box. WaitBoomTime seconds after it is made it hits what the
/// box then holds: enemies are killed (EN_KILL_ENEMY), scene objects blown up (EN_BOOM_NATURE).
/// Then onDestroyAction runs, or without one the object is destroyed.
/// </summary>
public class BombTrigger : MonoBehaviour
{
	public float WaitBoomTime;
	public bool isContinue;
	public BombType AttackerType;
	public System.Action onDestroyAction;
	private List<Collider2D> _listInside = new List<Collider2D>();
	private float _fTime;

	private void OnTriggerEnter2D(Collider2D collider)
	{
		_listInside.Add(collider);
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		_listInside.Remove(collider);
	}

	private void Update()
	{
		_fTime += Time.deltaTime;
		if (_fTime < WaitBoomTime)
		{
			return;
		}
		foreach (Collider2D collider in _listInside)
		{
			if (collider != null && collider.CompareTag("Enemy"))
			{
				Messenger.Broadcast<EnemyObject, GameObject, OperationStateCode>(SystemEventType.EN_KILL_ENEMY, ISingleton<GameObjectManager>.Instance().GetEnemyObject(collider.gameObject), gameObject, OperationStateCode.ScAttackHit);
			}
			else if (collider != null && collider.CompareTag("Nature"))
			{
				Messenger.Broadcast<NatureObject, float, bool>(SystemEventType.EN_BOOM_NATURE, ISingleton<GameObjectManager>.Instance().GetNatureObject(collider.gameObject), WaitBoomTime, isContinue);
			}
		}
		enabled = false;
		if (onDestroyAction != null)
		{
			onDestroyAction();
		}
		else
		{
			Destroy(gameObject);
		}
	}
}

/// <summary>
/// Who a bomb's blast is from.
/// </summary>
public enum BombType
{
	HeroAttack,
}
