using GALNELOR;
using UnityEngine;

/// <summary>
/// A hero of the team: its prefab under GameControl.HeroRoot, tagged Hero, moved by its
/// PhysicsController (Controller) and steered by its PlayerBehavior (Player), which also hands it
/// the prefab's trigger messages. Its state machine runs the attack states the subclasses ask for.
/// </summary>
public class HeroObject : BaseObject, GameInterface
{
	public HeroModel Model;
	public PlayerBehavior Player;
	public PhysicsController Controller;
	public bool IsHeroDashAttack;
	private FSM<HeroObject> _fsm;

	public HeroObject(HeroModel model, Vector3 position)
	{
		Model = model;
		Interface_ = this;
		ResourceName = model.PrefabName;
		initPosition = position;
		_fsm = new FSM<HeroObject>(this);
		_fsm.Set(FSMStateSet.Idle, new FSMIdle(_fsm));
		_fsm.Set(FSMStateSet.LongIdle, new FSMLongIdle(_fsm));
		_fsm.Set(FSMStateSet.Move, new FSMMove(_fsm));
		_fsm.Set(FSMStateSet.Jump, new FSMJump(_fsm));
		_fsm.Set(FSMStateSet.AirIdle, new FSMAirIdle(_fsm));
		_fsm.Set(FSMStateSet.Launching, new FSMLaunching(_fsm));
		_fsm.Set(FSMStateSet.MoveLaunch, new FSMMoveLaunch(_fsm));
		_fsm.Set(FSMStateSet.AirLaunch, new FSMAirLaunch(_fsm));
		_fsm.Set(FSMStateSet.Swing, new FSMSwing(_fsm));
		_fsm.Set(FSMStateSet.Flying, new FSMFlying(_fsm));
		InitObj();
	}

	public virtual void DownloadCompleteHandleEvent()
	{
		Obj.transform.parent = ISingleton<GameControl>.Instance().HeroRoot;
		Obj.transform.localPosition = initPosition;
		Obj.tag = "Hero";
		Transform model = Obj.transform.Find("Model");
		actor = (model != null ? model.gameObject : Obj).CreateOrGetComponent<Actor>();
		Controller = Obj.CreateOrGetComponent<PhysicsController>();
		Player = Obj.CreateOrGetComponent<PlayerBehavior>();
		Player.Hero = this;
	}

	/// <summary>
	/// Offset of the prefab's "Model" child, which carries the hero's look.
	/// </summary>
	public Vector3 vecModelOffset
	{
		set
		{
			Transform model = Obj.transform.Find("Model");
			if (model != null)
			{
				model.localPosition = value;
			}
		}
	}

	public string CurrentFSMState
	{
		get { return _fsm.CurrentState; }
	}

	/// <summary>
	/// Enters state when it accepts the context, leaving the current state first: at once for a
	/// context that interrupts, else only once the current state has ended.
	/// </summary>
	public void UpdateFSM(string state, IFSMContext context)
	{
		if (!_fsm.Verify(state, context))
		{
			return;
		}
		if (_fsm.CurrentState != FSMStateSet.Invalid && !context.Interrupt() && !_fsm.End(_fsm.Context))
		{
			return;
		}
		_fsm.Exit(_fsm.Context);
		_fsm.Enter(state, context);
	}

	/// <summary>
	/// Runs the current state; a state played once (a launch, the long idle) is left when it ends,
	/// an air launch once the hero has landed. Out of those, the hero takes the base state its
	/// controller shows: Jump in the air, Move when running on the ground, else Idle.
	/// </summary>
	public override void Update()
	{
		string state = _fsm.CurrentState;
		_fsm.Process(_fsm.Context);
		if ((state == FSMStateSet.Launching || state == FSMStateSet.MoveLaunch || (state == FSMStateSet.AirLaunch && Controller.State.IsGrounded) || state == FSMStateSet.LongIdle) && _fsm.End(_fsm.Context))
		{
			_fsm.Exit(_fsm.Context);
		}
		state = _fsm.CurrentState;
		string next = !Controller.State.IsGrounded ? FSMStateSet.Jump : Controller.Speed.x != 0f ? FSMStateSet.Move : FSMStateSet.Idle;
		if (next != state && (state == FSMStateSet.Invalid || state == FSMStateSet.Idle || state == FSMStateSet.Move || state == FSMStateSet.Jump))
		{
			UpdateFSM(next, next == FSMStateSet.Jump ? new FSMJumpContext { actionName = ActionHelper.Jump } : next == FSMStateSet.Move ? (IFSMContext)new FSMMoveContext() : new FSMIdleContext());
		}
	}

	/// <summary>
	/// The hero's own attack; the skill components on the prefab answer EN_HERO_ATTACK. A hero with
	/// neither its own class nor a skill plays its attack sequence, whose end gives the attack back.
	/// </summary>
	public virtual void StartAttack(HeroStateType stateType)
	{
		if (Obj.transform.Find("Skill") != null)
		{
			return;
		}
		FSMLaunchingContext context = new FSMLaunchingContext();
		context.interrupt = true;
		context.sequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.Attack);
		context.OnExitDone = () => Messenger.Broadcast(SystemEventType.EN_HERO_ATTACK_END);
		UpdateFSM(FSMStateSet.Launching, context);
	}

	/// <summary>
	/// Reaching the level's chest wins the level; goods touched are picked up; a scene object touched
	/// is told which hero touched it.
	/// </summary>
	public virtual void TriggerEnter2D(Collider2D collider)
	{
		if (collider.CompareTag("Chest"))
		{
			ISingleton<GameDataManager>.Instance().GameOver(true);
		}
		else if (collider.CompareTag("Goods"))
		{
			ISingleton<GameObjectManager>.Instance().GetGoodsObject(collider.gameObject).PickUp();
		}
		else if (collider.CompareTag("Nature"))
		{
			Messenger.Broadcast<NatureObject, HeroObject>(SystemEventType.EN_SEND_AI_COLLISIONEVENT_TO_NATUREOBJECT, ISingleton<GameObjectManager>.Instance().GetNatureObject(collider.gameObject), this);
		}
	}

	public virtual void TriggerStay2D(Collider2D collider)
	{
	}

	public virtual void TriggerExit2D(Collider2D collider)
	{
	}

	public void OnUseMagnetProp()
	{
		ISingleton<SoundManager>.Instance().PlayAudio("effect_get_prop", false, true);
	}

	/// <summary>
	/// The hero cannot be hit from now on, until the prop (HeroSpecialSkillMgr) runs out.
	/// </summary>
	public void OnUseInvincibleProp()
	{
		Player.BehaviorState.IsCanHit = false;
		ISingleton<SoundManager>.Instance().PlayAudio("effect_get_prop", false, true);
	}
}

/// <summary>
/// What the hero is doing; skills, props and scene objects read and set these.
/// </summary>
public class PlayerBehaviorState
{
	public bool Attacking;
	public bool AttackFinished = true;
	public bool Dashing;
	public bool IsBodyState;
	public bool IsCanHit = true;
	public bool IsCanPendulumShooting;
	public bool IsIgnoreGravity;
	public bool IsStandingOnSpring;
	public bool IsUpFlying;
	public int FiringDirection;
}

public class PlayerPermissions
{
	public bool AttackEnabled = true;
}

/// <summary>
/// The hero's steering: the horizontal move (facing follows its sign), the jump (JumpForce, plus
/// SpringForce while on a spring), the swing on a rope bolt's rope and the trigger messages of the
/// hero's prefab, which it hands to its HeroObject. The hero can be hit unless the invincible prop
/// runs (HeroSpecialSkillMgr).
/// </summary>
public class PlayerBehavior : MonoBehaviour
{
	public float MoveSpeed = 300f;
	public float JumpForce = 600f;
	public PlayerBehaviorState BehaviorState = new PlayerBehaviorState();
	public PlayerPermissions Permissions = new PlayerPermissions();
	public float SpringForce;
	public float RopeLength = 350f;
	public HeroObject Hero;
	private float _fHorizontalMove;
	// The bolt whose rope the hero swings on, and the rope's length; the bolt let go of last is not
	// hooked again before the hero lands.
	private Transform _trBolt;
	private Transform _trLastBolt;
	private float _fRope;

	public void SetHorizontalMove(float fValue)
	{
		_fHorizontalMove = fValue;
	}

	public float HorizontalMove
	{
		get { return _fHorizontalMove; }
	}

	public void ResetSpeedHero()
	{
		_fHorizontalMove = 0f;
		Hero.Controller.ResetObjSpeed();
	}

	/// <summary>
	/// The press is told to the skills that steer in the air; a hero on a rope lets go of it, keeping
	/// the swing's rise or fall; only a grounded hero jumps.
	/// </summary>
	public void JumpStart()
	{
		Messenger.Broadcast(UIEventType.EN_UI_JUMP_START);
		if (_trBolt != null)
		{
			ToGroundingResetCharacterData(true);
		}
		else if (Hero.Controller.State.IsGrounded)
		{
			Hero.Controller.SetVerticalForce(JumpForce + SpringForce);
		}
	}

	private void Update()
	{
		if (ISingleton<GameDataManager>.Instance().IsPauseGame)
		{
			return;
		}
		BehaviorState.IsCanHit = !HeroSpecialSkillMgr.GetSingleton().IsUsingProp(PropType.kInvincible);
		if (Hero.Controller.State.IsGrounded)
		{
			ToGroundingResetCharacterData(true);
			_trLastBolt = null;
		}
		else if (_trBolt != null)
		{
			// On the rope: kept at its length from the bolt, the hero moves along the circle, the
			// speed there pulled by gravity.
			Vector3 rope = transform.position - _trBolt.position;
			rope = rope / rope.magnitude;
			transform.position = _trBolt.position + rope * _fRope;
			float fSpeed = Hero.Controller.Speed.y * rope.x - Hero.Controller.Speed.x * rope.y + Hero.Controller.Gravity * rope.x * Time.deltaTime;
			Hero.Controller.SetForce(new Vector2(-rope.y, rope.x) * fSpeed);
			return;
		}
		Hero.Controller.SetHorizontalForce(_fHorizontalMove * MoveSpeed);
		if (_fHorizontalMove != 0f)
		{
			Vector3 scale = transform.localScale;
			scale.x = Mathf.Abs(scale.x) * (_fHorizontalMove > 0f ? 1f : -1f);
			transform.localScale = scale;
		}
	}

	/// <summary>
	/// Hooks the rope of bolt when the hero is in the air, below the bolt within RopeLength: the hero
	/// swings on it, free of gravity, until it jumps again or lands.
	/// </summary>
	public void StartPendulumSport(GameObject bolt)
	{
		Vector3 rope = transform.position - bolt.transform.position;
		if (_trBolt != null || bolt.transform == _trLastBolt || Hero.Controller.State.IsGrounded || rope.y >= 0f || rope.magnitude > RopeLength)
		{
			return;
		}
		_trBolt = bolt.transform;
		_fRope = rope.magnitude;
		BehaviorState.IsIgnoreGravity = true;
		BehaviorState.IsCanPendulumShooting = true;
		ISingleton<SoundManager>.Instance().PlayAudio(UIResourcePath.EFFECT_ROPE);
	}

	/// <summary>
	/// Puts the hero back as on landing: off the rope, under gravity again, no shooting from the
	/// rope, and its speed dropped unless bKeepSpeed.
	/// </summary>
	public void ToGroundingResetCharacterData(bool bKeepSpeed)
	{
		if (_trBolt != null)
		{
			_trLastBolt = _trBolt;
			_trBolt = null;
			BehaviorState.IsIgnoreGravity = false;
		}
		BehaviorState.IsCanPendulumShooting = false;
		if (!bKeepSpeed)
		{
			Hero.Controller.ResetObjSpeed();
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		Hero.TriggerEnter2D(collider);
	}

	private void OnTriggerStay2D(Collider2D collider)
	{
		Hero.TriggerStay2D(collider);
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		Hero.TriggerExit2D(collider);
	}
}

public class PhysicsControllerState
{
	public bool IsGrounded;
}

/// <summary>
/// Moves its object by its speed plus OtherSpeed each frame of play. Gravity pulls the speed down
/// (unless the Player on the object ignores gravity) until the object's box lands on a solid
/// collider of PlatformMask: then it is grounded and StandingOn that collider's object.
/// </summary>
public class PhysicsController : MonoBehaviour
{
	public float Gravity = -1500f;
	public LayerMask PlatformMask = -1;
	public PhysicsControllerState State = new PhysicsControllerState();
	public Vector2 OtherSpeed;
	// While set, the object keeps its x.
	public bool isCloseHorizontalMove;
	private Vector2 _vSpeed;
	private GameObject _standingOn;
	private Vector3 _v3StandingOnPos;

	public Vector2 Speed
	{
		get { return _vSpeed; }
	}

	public GameObject StandingOn
	{
		get { return _standingOn; }
	}

	public void SetForce(Vector2 force)
	{
		_vSpeed = force;
	}

	public void SetHorizontalForce(float fX)
	{
		_vSpeed.x = fX;
	}

	public void SetVerticalForce(float fY)
	{
		_vSpeed.y = fY;
		State.IsGrounded = false;
	}

	public void ResetObjSpeed()
	{
		_vSpeed = Vector2.zero;
	}

	/// <summary>
	/// Drops every speed, its own and OtherSpeed.
	/// </summary>
	public void ResetHeroForce()
	{
		_vSpeed = Vector2.zero;
		OtherSpeed = Vector2.zero;
	}

	/// <summary>
	/// Lets go of what it stands on, so gravity pulls it again.
	/// </summary>
	public void ResetMovingPlatformsGravity()
	{
		_standingOn = null;
		State.IsGrounded = false;
	}

	private void Update()
	{
		if (ISingleton<GameDataManager>.Instance().IsPauseGame)
		{
			return;
		}
		// What the hero stands on carries it as it moves.
		if (_standingOn != null)
		{
			transform.position += _standingOn.transform.position - _v3StandingOnPos;
		}
		PlayerBehavior player = GetComponent<PlayerBehavior>();
		if (!State.IsGrounded && (player == null || !player.BehaviorState.IsIgnoreGravity))
		{
			_vSpeed.y += Gravity * Time.deltaTime;
		}
		Vector2 move = (_vSpeed + OtherSpeed) * Time.deltaTime;
		if (isCloseHorizontalMove)
		{
			move.x = 0f;
		}
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		Vector3 feet = box != null ? new Vector3(box.bounds.center.x, box.bounds.min.y, 0f) : transform.position;
		if (box != null && move.x != 0f)
		{
			// A solid collider ahead at the box's mid height stops the object at its side.
			float fHalf = box.bounds.size.x * 0.5f;
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(box.bounds.center, new Vector2(move.x, 0f), fHalf + Mathf.Abs(move.x), PlatformMask))
			{
				if (!hit.collider.isTrigger && hit.collider != box && hit.distance > 0f)
				{
					move.x = (move.x > 0f ? 1f : -1f) * Mathf.Max(0f, hit.distance - fHalf);
					break;
				}
			}
		}
		transform.position += new Vector3(move.x, 0f, 0f);
		feet.x += move.x;
		_standingOn = null;
		if (move.y <= 0f)
		{
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(feet, Vector2.up * -1f, -move.y + 0.01f, PlatformMask))
			{
				if (!hit.collider.isTrigger && hit.collider != box)
				{
					_standingOn = hit.collider.gameObject;
					move.y = -hit.distance;
					_vSpeed.y = 0f;
					break;
				}
			}
		}
		State.IsGrounded = _standingOn != null;
		transform.position += new Vector3(0f, move.y, 0f);
		if (_standingOn != null)
		{
			_v3StandingOnPos = _standingOn.transform.position;
		}
	}
}
