using System.Collections;
using GALNELOR;
using UnityEngine;

/// <summary>
/// Shoots a PeterPanProjectile straight ahead, the way the hero faces, from ProjectileLocation on
/// the hero attack event; the attack permission comes back SkillDuration seconds later.
/// </summary>
public class PeterPanSkill : MonoBehaviour
{
	public PeterPanProjectile Projectile;
	public Transform ProjectileLocation;
	public float SkillDuration = 2f;
	private HeroObject _heroFlying;

	private void OnEnable()
	{
		Messenger.AddListener(Attack, SystemEventType.EN_HERO_ATTACK);
		Messenger.AddListener(FlyStart, SystemEventType.EN_FLY_START);
		Messenger.AddListener<bool>(FlyEnd, UIEventType.EN_UI_JUMP_END);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(Attack, SystemEventType.EN_HERO_ATTACK);
		Messenger.RemoveListener(FlyStart, SystemEventType.EN_FLY_START);
		Messenger.RemoveListener<bool>(FlyEnd, UIEventType.EN_UI_JUMP_END);
		FlyEnd(true);
	}

	/// <summary>
	/// The hero rises with its jump, then stays at that height, gravity off as in AladdinSkill's
	/// flight.
	/// </summary>
	private void FlyStart()
	{
		HeroObject hero = ISingleton<GameDataManager>.Instance().Hero;
		FSMFlyingContext context = new FSMFlyingContext();
		context.actionName = ActionHelper.Flying;
		context.interrupt = true;
		context.OnProcess = () =>
		{
			if (hero.Controller.Speed.y <= 0f)
			{
				hero.Player.BehaviorState.IsIgnoreGravity = true;
				hero.Controller.SetForce(new Vector2(hero.Controller.Speed.x, 0f));
			}
		};
		context.OnExitDone = () => hero.Player.BehaviorState.IsIgnoreGravity = false;
		hero.UpdateFSM(FSMStateSet.Flying, context);
		_heroFlying = hero;
	}

	/// <summary>
	/// Jump let go (or the hero changed): the flight ends and the hero falls.
	/// </summary>
	private void FlyEnd(bool bEnd)
	{
		if (_heroFlying != null && _heroFlying.CurrentFSMState == FSMStateSet.Flying)
		{
			_heroFlying.UpdateFSM(FSMStateSet.Jump, new FSMJumpContext { actionName = ActionHelper.Jump, interrupt = true });
		}
		_heroFlying = null;
	}

	private void Attack()
	{
		StartCoroutine(AttackEnd());
		ISingleton<SoundManager>.Instance().PlayAudio("effect_peterpan_attack");
	}

	private IEnumerator AttackEnd()
	{
		HeroObject hero = ISingleton<GameDataManager>.Instance().Hero;
		PeterPanProjectile projectile = Instantiate(Projectile, ProjectileLocation.position, ProjectileLocation.rotation) as PeterPanProjectile;
		projectile.Initialize(gameObject, new Vector2(transform.parent.localScale.x > 0f ? 1f : -1f, 0f), hero.Controller.Speed);
		hero.Player.BehaviorState.Attacking = false;
		hero.Player.BehaviorState.AttackFinished = true;
		yield return new WaitForSeconds(SkillDuration);
		hero.Player.Permissions.AttackEnabled = true;
	}
}
