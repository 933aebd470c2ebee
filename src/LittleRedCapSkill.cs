/*
 * Answers the hero attack event while enabled. It halts the hero's horizontal movement, plays a
 * sound and runs AttackEnd, which spawns the projectile and then restores the hero's attack flags
 * on a timer. One projectile instance is kept in ProjectileObj, and later attacks reposition it
 * instead of instantiating again. A row of upward ray casts can cancel the spawn.
 */
using UnityEngine;
using System.Collections;

public class LittleRedCapSkill : MonoBehaviour{

	public LayerMask CollisionMask;
	public GameObject Owner;
	public LittleRedCapProjectile Projectile;
	public Transform ProjectileLocation;

	public float AttackAnimatorDuration = 0.1f;
	public float SkillDuration = 2f;
	protected LittleRedCapProjectile ProjectileObj;

	private void OnEnable(){
		Messenger.AddListener (Attack, SystemEventType.EN_HERO_ATTACK);
	}

	private void OnDisable(){
		Messenger.RemoveListener (Attack, SystemEventType.EN_HERO_ATTACK);
	}

	private void Attack(){
		StartCoroutine(AttackEnd());
		SoundManager.Instance ().PlayAudio ("effect_lrc_summon");

		GameDataManager.Instance ().Hero.Player.SetHorizontalMove (0);
	}

	IEnumerator AttackEnd(){

		yield return new WaitForSeconds (0.1f);
		StoneProjectile ();
		// With the default 0.1 s duration this wait is zero, so the attack flags change 0.1 s
		// after Attack, and AttackEnabled returns 2 s later by default.
		yield return new WaitForSeconds (AttackAnimatorDuration - 0.1f);
		GameDataManager.Instance ().Hero.Player.BehaviorState.AttackFinished = true;
		GameDataManager.Instance ().Hero.Player.BehaviorState.Attacking = false;
		yield return new WaitForSeconds (SkillDuration);
		GameDataManager.Instance ().Hero.Player.Permissions.AttackEnabled = true;
	}

    
    private void StoneProjectile()
    {              
        if (ProjectileLocation == null)
            return;

		if (RayCheckCreatePoint ()) {

			if (null == ProjectileObj) {
				ProjectileObj = Instantiate (Projectile, ProjectileLocation.position, ProjectileLocation.rotation) as LittleRedCapProjectile;
				ProjectileObj.Initialize (GameDataManager.Instance ().Hero.Obj); 
			} else {
				ProjectileObj.resetStartPosition (ProjectileLocation.position, ProjectileLocation.rotation);
			}
		}
    }

    private bool RayCheckCreatePoint()
    {
        // The size is read from the prefab, so the check works before any instance exists; a
        // prefab without a BoxCollider2D never spawns.
        BoxCollider2D boxcol = Projectile.GetComponent<BoxCollider2D>();
        if (boxcol == null)
        {
            return false;
        }

        int rayCount = 6;
        RaycastHit2D[] hits = new RaycastHit2D[rayCount];
        Vector2 origin = ProjectileLocation.position;
        Vector2 boxsize = boxcol.size;

        Vector2 rayOriginLeft = new Vector2(origin.x - boxsize.x / 2, origin.y);
        Vector2 rayOriginRight = new Vector2(origin.x + boxsize.x / 2, origin.y);
              
		LayerMask mask = 1860096;

        float fSearchHeight = boxsize.y;

        for (int i = 0; i < rayCount; i++)
        {
            // t runs 0, 0.2 ... 1, so a box 1 unit wide gets rays at offsets -0.5, -0.3, -0.1,
            // 0.1, 0.3 and 0.5, each as long as the box is tall; any hit cancels the spawn.
            Vector2 pos = Vector2.Lerp(rayOriginLeft, rayOriginRight, (float)i / (float)(rayCount - 1));
            hits[i] = UtilityFunction.PhysicsRayCast(pos, Vector2.up, fSearchHeight, mask, true, Color.yellow);
            if (hits[i].collider != null)
            {
                return false;
            }
        }
        
        return true;
    }
}
