/*
 * Drives a thrown object that a physics controller launches and that reacts to trigger contacts.
 * Initialize must run first, since it sets Owner and caches Controller_, and both
 * resetStartPosition and the trigger handler use them; later throws reuse the same instance
 * through resetStartPosition. Both launch paths mirror StartForce.x by the owner's x scale.
 * Contact with the owner is ignored. The first non-Hero contact on the ground or on the FrontStage
 * layer fires GroundedTriggerStart once, while airborne Enemy contacts broadcast a kill and count
 * hits.
 */
using UnityEngine;
using System.Collections;
using GALNELOR;

public class LittleRedCapProjectile : MonoBehaviour {

	public bool groundedTrigger;
    public Vector2 StartForce;    
    private PhysicsController Controller_;
    private float Direction_ = 1f;
    private int nColliderCount = 0;

    public GameObject Owner{ get; private set;}

	public void Initialize(GameObject owner){
		Owner = owner;

		transform.parent = GameControl.Instance().GoodsRoot;

		nColliderCount = 0;

		gameObject.SetActive (true);
		// The raw x scale is the multiplier, so with StartForce (5, 3) an owner scaled -1 gives a
		// force of (-5, 3).
		Direction_ = owner.transform.localScale.x;
		Controller_ = GetComponent<PhysicsController> ();

		Controller_.SetForce(new Vector2(StartForce.x * Direction_, StartForce.y));
	}

	public void resetStartPosition(Vector3 position,Quaternion rotation){
		Controller_.ResetHeroForce ();
		Controller_.ResetMovingPlatformsGravity ();
		Direction_ = Owner.transform.localScale.x;
		Controller_.enabled = true;
		groundedTrigger = false;
		transform.position = new Vector3 (position.x, position.y, position.z);
		transform.rotation = rotation;

		Controller_.SetForce(new Vector2(StartForce.x * Direction_, StartForce.y));
	}

    private void OnEnable()
    {
    }

    /// <summary>
    /// Waits 0.1 s, then turns horizontal movement off for 0.2 s, resetting the object's speed at
    /// each switch.
    /// </summary>
    IEnumerator CloseObjectHorizontalMove()
    {
        yield return new WaitForSeconds(0.1f);
        Controller_.isCloseHorizontalMove = true;
        Controller_.ResetObjSpeed();
        yield return new WaitForSeconds(0.2f);
        Controller_.isCloseHorizontalMove = false;
        Controller_.ResetObjSpeed();
    }

    private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject == Owner) {
			return;
		}

		if (Controller_.State.IsGrounded || collider.gameObject.layer == LayerMask.NameToLayer("FrontStage"))
        {
			// groundedTrigger makes this fire at most once per throw; only resetStartPosition sets
			// it back to false.
			if (!groundedTrigger && !collider.gameObject.CompareTag("Hero"))
            {
				GroundedTriggerStart ();
			}
		}

        if (Controller_.State.IsGrounded)
        {
            groundedTrigger |= !collider.gameObject.CompareTag("Hero");
            Controller_.ResetObjSpeed();
        }

        if (collider.gameObject.CompareTag("Enemy") && !Controller_.State.IsGrounded)
        {
            if (collider.gameObject)
            {
                Messenger.Broadcast<EnemyObject, GameObject, OperationStateCode>(SystemEventType.EN_KILL_ENEMY, GameObjectManager.Instance().GetEnemyObject(collider.gameObject), GameDataManager.Instance().Hero.Obj, OperationStateCode.ScAttackHit);
                // Any trigger exit resets the count, so the achievement needs two enemy entries
                // with no exit in between.
                nColliderCount++;
                if (nColliderCount >= 2)
                {
                    UserInfoMgr.Instance().SetAchievementState(42, AchievementGetType.kCanGet);
                }
            }
        }
    }

	public void GroundedTriggerStart(){
        groundedTrigger = true;
		Messenger.Broadcast(AnimatorEventModule.OnCharacterAttackResponse, GameDataManager.Instance ().Hero.Obj, gameObject, OperationStateCode.ScNormalAttackHit);

		SoundManager.Instance ().PlayAudio ("effect_lrc_summon_ground");
	}

    private void OnTriggerStay2D(Collider2D collider)
    {  
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        nColliderCount = 0;
    }
}
