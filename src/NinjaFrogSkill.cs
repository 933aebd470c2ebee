/*
 * Fires one straight projectile each time the hero attack event arrives while the component is
 * enabled. ShootOnce sets FiringDirection to 3 and starts AttackEnd, which fires after 0.05 s,
 * clears the attacking flags after AttackAnimatorDuration and later re-enables attacking.
 * FireProjectile turns _horizontalMove and _verticalMove into an aim angle and stores a matching
 * FiringDirection code. It then rotates GunRotationCenter and spawns a projectile carrying the
 * hero's controller speed.
 */
using UnityEngine;
using System.Collections;

public class NinjaFrogSkill : MonoBehaviour{

	public bool EightDirectionShooting;                                 //Allow to shoot two other direction beside forward (recommended)
	public bool StrictEightDirectionShooting;                           //Allow the eight direction shooting only
	public NinjaFrogProjectile Projectile;
	public GameObject GunRotationCenter;
	public Transform ProjectileLocation;

	public float AttackAnimatorDuration = 0.1f;
	public float SkillDuration = 2f;

	protected float _horizontalMove;
	protected float _verticalMove;

	void Start()
	{

	}

	private void OnEnable(){
		Messenger.AddListener (ShootOnce, SystemEventType.EN_HERO_ATTACK);
	}

	private void OnDisable(){
		Messenger.RemoveListener (ShootOnce, SystemEventType.EN_HERO_ATTACK);
	}

	private void ShootOnce()
	{
		GameDataManager.Instance ().Hero.Player.BehaviorState.FiringDirection = 3;

		StartCoroutine(AttackEnd());
		SoundManager.Instance ().PlayAudio ("effect_peterpan_attack");
	}

	IEnumerator AttackEnd(){

		ShootStop ();

		yield return new WaitForSeconds (0.05f);
		FireProjectile ();
		yield return new WaitForSeconds (AttackAnimatorDuration);
		GameDataManager.Instance ().Hero.Player.BehaviorState.Attacking = false;
		GameDataManager.Instance ().Hero.Player.BehaviorState.AttackFinished = true;

		// With the defaults 0.1 and 2, the total is 0.05 + 0.1 + 1.85 = 2 s, so AttackEnabled
		// returns SkillDuration after the attack event.
		yield return new WaitForSeconds (SkillDuration- 0.15f);
		GameDataManager.Instance ().Hero.Player.Permissions.AttackEnabled = true;
	}

	private void ShootStop()
	{
		GameDataManager.Instance ().Hero.Player.BehaviorState.FiringDirection = 3;
	}

    
    private void FireProjectile()
    {              
        float deltaX = _horizontalMove;
        float deltaZ = _verticalMove;

        if (ProjectileLocation == null)
            return;

        if (!EightDirectionShooting)
        {
            deltaX = 0;
            deltaZ = 0;
        }
        
        if (StrictEightDirectionShooting)
        {
            deltaX = Mathf.Round(deltaX);
            deltaZ = Mathf.Round(deltaZ);
        }

        // Atan2(x, z) measures clockwise from up: input (1, 1) gives 45 degrees, which the
        // rotation below turns into a direction of about (0.71, 0.71).
        float angle = Mathf.Atan2(deltaX, deltaZ) * Mathf.Rad2Deg;
        Vector2 dir = Vector2.up;

        // Zero point
        if ((deltaX > -0.1f && deltaX < 0.1f) && (deltaZ > -0.1f && deltaZ < 0.1f))
        {
            // With no input the shot follows facing: 90 degrees rotates up to (1, 0) when facing
            // right, and -90 gives (-1, 0) when facing left.
            bool isFacingRight = transform.parent.localScale.x > 0f;
            angle = isFacingRight ? 90f : -90f;
        }

        if (Mathf.Abs(deltaX) < 0.1f && deltaZ > 0.1f)
            GameDataManager.Instance().Hero.Player.BehaviorState.FiringDirection = 1;
        if (Mathf.Abs(deltaX) > 0.1f && deltaZ > 0.1f)
            GameDataManager.Instance().Hero.Player.BehaviorState.FiringDirection = 2;
        if (Mathf.Abs(deltaX) > 0.1f && deltaZ < -0.1f)
            GameDataManager.Instance().Hero.Player.BehaviorState.FiringDirection = 4;
        if (Mathf.Abs(deltaX) < 0.1f && deltaZ < -0.1f)
            GameDataManager.Instance().Hero.Player.BehaviorState.FiringDirection = 5;
        // The checks run in order and the last match wins, so near-zero vertical input always ends
        // as 3; an axis value of exactly 0.1 matches none and keeps the earlier value.
        if (Mathf.Abs(deltaZ) < 0.1f)
            GameDataManager.Instance().Hero.Player.BehaviorState.FiringDirection = 3;

        bool isfacingRight = transform.parent.localScale.x > 0f;
        float dire = isfacingRight ? 1f : -1f;

        dir = Quaternion.Euler(0, 0, -angle) * dir;
        // A horizontal shot gives 0 either way: -90 * 1 + 90 facing right, and 90 * -1 + 90 facing
        // left.
        GunRotationCenter.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -angle * dire + 90));

        NinjaFrogProjectile projectile = Instantiate(Projectile, ProjectileLocation.position, ProjectileLocation.rotation) as NinjaFrogProjectile;
        projectile.Initialize(gameObject, dir, GameDataManager.Instance().Hero.Controller.Speed);
    }
}
