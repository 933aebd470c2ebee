using System.Collections;
using UnityEngine;

/// <summary>
/// Throws a candy (CandyAnnieProjectile) from ProjectileLocation on the hero attack event; the
/// attack permission comes back SkillDuration seconds later.
/// </summary>
public class CandyAnnieSkill : MonoBehaviour
{
	public CandyAnnieProjectile Projectile;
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
	}

	private IEnumerator AttackEnd()
	{
		HeroObject hero = ISingleton<GameDataManager>.Instance().Hero;
		CandyAnnieProjectile candy = Instantiate(Projectile, ProjectileLocation.position, ProjectileLocation.rotation) as CandyAnnieProjectile;
		candy.Initialize(hero.Obj);
		hero.Player.BehaviorState.Attacking = false;
		hero.Player.BehaviorState.AttackFinished = true;
		yield return new WaitForSeconds(SkillDuration);
		hero.Player.Permissions.AttackEnabled = true;
	}
}
