using UnityEngine;
using GALNELOR;

/// <summary>
/// Straight shot with the same movement and lifetime rules as NinjaFrog's, without the achievement
/// check.
/// </summary>
public class PeterPanProjectile : MonoBehaviour {

	public float Speed;
	public LayerMask CollisionMask;

	//目标中弹特效
	public GameObject DestroyedEffect;

	//飞行器自动爆炸时间,若TimeToLive <= 0则需要自行destory
	public float TimeToLive;

	public GameObject Owner
	{
		get;
		private set;
	}
	public Vector2 Direction
	{
		get;
		private set;
	}

	public Vector2 InitialVelocity
	{
		get;
		private set;
	}

	public void Initialize(GameObject owner, Vector2 direction, Vector2 initialVelocity)
	{
		transform.right = direction;

		Owner = owner;
		Direction = direction;
		InitialVelocity = initialVelocity;

		gameObject.SetActive (true);
	}

	void Update()
	{
		//If the timer's activated, destroy the projectile after the time is over
		if (TimeToLive > 0 && (TimeToLive -= Time.deltaTime) <= 0)
		{
			DestroyProjectile ();
			return;
		}
		//Move the projectile every frame in the direction it's facing with the desired speed adding the initial velocity of the shooter
		transform.Translate (Direction * ((Mathf.Abs(InitialVelocity.x) + Speed) * Time.deltaTime), Space.World); 
	}
	//When the projectile enter in a trigger collider
	void OnTriggerEnter2D(Collider2D collider)
	{
		//Check if we collided with something that should blow up the projectile, if we didn't just return
		if ((CollisionMask.value & (1 << collider.gameObject.layer)) == 0)
			return;

		if (collider.gameObject == Owner) {
			return;
		}

		if (collider.gameObject.tag == "Enemy") {

			if (collider.gameObject) {
				Messenger.Broadcast<EnemyObject, GameObject, OperationStateCode>(SystemEventType.EN_KILL_ENEMY, GameObjectManager.Instance().GetEnemyObject(collider.gameObject), GameDataManager.Instance().Hero.Obj, OperationStateCode.ScNormalAttackHit);
				SoundManager.Instance ().PlayAudio ("effect_pussinboots_attack_hit");
			}

		} else if (collider.gameObject.tag == "Nature") {

			if (collider.gameObject) {
				Messenger.Broadcast(SystemEventType.EN_SEND_AI_COLLISIONEVENT_TO_NATUREOBJECT, GameObjectManager.Instance().GetNatureObject(collider.gameObject), GameDataManager.Instance().Hero);
			}
		}

		//Destroy the projectile
		DestroyProjectile ();
	}

	private void DestroyProjectile()
	{
		if (DestroyedEffect != null)
		{
			GameObject exploEffect = Instantiate (DestroyedEffect, transform.position, transform.rotation) as GameObject;
			exploEffect.SetActive (true);
		}
		Destroy (this.gameObject);
	}
}
