/*
 * Thrown candy projectile. Initialize sets the owner, moves the candy under GoodsRoot, activates
 * it, and applies StartForce mirrored by the owner's facing. Each frame it spins RotateTransform
 * and counts TimeToLive down to self-destruction. When the collision event names its own
 * controller, it swaps itself for a kinematic trigger object named "Bomb" that plays an effect as
 * it is destroyed.
 */
using GALNELOR;
using UnityEngine;

public class CandyAnnieProjectile : MonoBehaviour
{
	private const int kAttack = 8411;

	public bool groundedTrigger;

	private float Direction_ = 1f;

	public float TimeToLive = 5f;

	public Vector2 StartForce;

	public Vector2 BombAddBoxRange = new Vector2(40f, 40f);

	public Transform RotateTransform;

	public float AngleSpeed = 60f;

	private ProjectileController Controller_;

	public GameObject Owner { get; private set; }

	/// <summary>
	/// Controller_ is assigned only here, so a candy that was never initialized ignores every
	/// collision event.
	/// </summary>
	public void Initialize(GameObject owner)
	{
		this.Owner = owner;
		transform.parent = ISingleton<GameControl>.Instance().GoodsRoot;
		gameObject.SetActive(true);
		// The owner's x scale is used as a raw multiplier. With -1 the x force flips, and with 2
		// it would also double.
		this.Direction_ = owner.transform.localScale.x;
		this.Controller_ = GetComponent<ProjectileController>();
		this.Controller_.SetForce(new Vector2(this.StartForce.x * this.Direction_, this.StartForce.y));
	}

	private void OnEnable()
	{
		Messenger.AddListener<ProjectileController>(this.ColliderObject, SystemEventType.EN_COLLIDER_OBJECT_EVENT_END);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener<ProjectileController>(this.ColliderObject, SystemEventType.EN_COLLIDER_OBJECT_EVENT_END);
	}

	private void Update()
	{
		if (this.RotateTransform)
		{
			// The spin follows the throw: a positive Direction_ turns +AngleSpeed degrees per
			// second about z, and zero or negative turns the other way.
			if (this.Direction_ > 0f)
			{
				this.RotateTransform.Rotate(new Vector3(0f, 0f, this.AngleSpeed * Time.deltaTime));
			}
			else
			{
				this.RotateTransform.Rotate(new Vector3(0f, 0f, -this.AngleSpeed * Time.deltaTime));
			}
		}
		// The countdown runs only while the candy is active. With the default of 5, the candy is
		// destroyed about 5 s after activation unless a hit destroys it first.
		if (gameObject.activeSelf)
		{
			this.TimeToLive -= Time.deltaTime;
			if (this.TimeToLive <= 0f)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Every live candy hears this event; only the candy whose projectile (pc) hit builds its bomb
	/// from it.
	/// </summary>
	private void ColliderObject(ProjectileController pc)
	{
		if (pc != this.Controller_)
		{
			return;
		}
		ISingleton<SoundManager>.Instance().PlayAudio("effect_annie_attack_hit", false, true);
		GameObject goBomb = new GameObject("Bomb");
		// The bomb takes the candy's parent and world position.
		goBomb.transform.parent = pc.gameObject.transform.parent;
		goBomb.transform.position = pc.gameObject.transform.position;
		goBomb.transform.localScale = Vector3.one;
		goBomb.layer = LayerMask.NameToLayer("Projectile");
		BoxCollider2D bombBox = goBomb.AddComponent<BoxCollider2D>();
		BoxCollider2D candyBox = pc.gameObject.GetComponent<BoxCollider2D>();
		BombTrigger bombTrigger = goBomb.AddComponent<BombTrigger>();
		bombTrigger.onDestroyAction = delegate()
		{
			MonoSingleton<EffectManager>.Instance.PlayEffect(kAttack, goBomb);
			UnityEngine.Object.Destroy(goBomb);
		};
		bombTrigger.WaitBoomTime = 0f;
		bombTrigger.AttackerType = BombType.HeroAttack;
		if (candyBox != null)
		{
			// Bomb box = pc's collider bounds (already scaled), plus BombAddBoxRange. For example,
			// bounds 30x20 with range 40x40 give 70x60. Without a BoxCollider2D on pc, the default
			// box is kept.
			bombBox.size = new Vector2(candyBox.bounds.size.x, candyBox.bounds.size.y);
			bombBox.size += this.BombAddBoxRange;
			bombBox.offset = candyBox.offset;
			bombBox.isTrigger = true;
		}
		Rigidbody2D rigidbody2D = goBomb.AddComponent<Rigidbody2D>();
		// A kinematic body is not moved by gravity or forces, so the bomb stays where the candy
		// hit.
		rigidbody2D.isKinematic = true;
		// The candy is destroyed only after its collider bounds have been copied into the bomb.
		UnityEngine.Object.Destroy(pc.gameObject);
	}
}
