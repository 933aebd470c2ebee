using UnityEngine;

/// <summary>
/// Flies its object by the force it was thrown with, pulled down by Gravity each frame of play.
/// The first collider it touches, other than the hero's, ends the flight: EN_COLLIDER_OBJECT_EVENT_END
/// tells the listeners (CandyAnnieProjectile) which projectile hit.
/// </summary>
public class ProjectileController : MonoBehaviour
{
	public float Gravity = -1500f;
	private Vector2 _vSpeed;
	private bool _bHit;

	public void SetForce(Vector2 force)
	{
		_vSpeed = force;
	}

	private void Update()
	{
		if (ISingleton<GameDataManager>.Instance().IsPauseGame)
		{
			return;
		}
		_vSpeed.y += Gravity * Time.deltaTime;
		transform.position += (Vector3)(_vSpeed * Time.deltaTime);
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (_bHit || collider.CompareTag("Hero"))
		{
			return;
		}
		_bHit = true;
		Messenger.Broadcast<ProjectileController>(SystemEventType.EN_COLLIDER_OBJECT_EVENT_END, this);
	}
}
