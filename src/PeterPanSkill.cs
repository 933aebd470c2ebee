using System.Collections;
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

	private void OnEnable()
	{
		Messenger.AddListener(Attack, SystemEventType.EN_HERO_ATTACK);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(Attack, SystemEventType.EN_HERO_ATTACK);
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
