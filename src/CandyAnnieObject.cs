/*
 * Hero object with its own model offset. It maps each attack type to a different FSM state, and
 * each one carries a predicate over the current FSM state and grounding. The ground and moving
 * attacks broadcast EN_HERO_ATTACK_END when their state exits. Trigger callbacks pass straight
 * through to the base class.
 */
using GALNELOR;
using UnityEngine;

public class CandyAnnieObject : HeroObject
{
	private const int kHit = 8402;

	public CandyAnnieObject(HeroModel model, Vector3 position) : base(model, position)
	{
		ISingleton<GameObjectManager>.Instance().AddAction(this, 0);
		vecModelOffset = new Vector3(45f, 0f, -500f);
	}

	public override void TriggerEnter2D(Collider2D collider)
	{
		base.TriggerEnter2D(collider);
	}

	public override void TriggerStay2D(Collider2D collider)
	{
		base.TriggerStay2D(collider);
	}

	public override void TriggerExit2D(Collider2D collider)
	{
		base.TriggerExit2D(collider);
	}

	public override void StartAttack(HeroStateType stateType)
	{
		switch (stateType)
		{
		// The air attack is accepted only from Jump, MoveLaunch or AirIdle, and only while the
		// hero is not grounded.
		case HeroStateType.AirAttack:
		{
			FSMAirLaunchContext context = new FSMAirLaunchContext
			{
				actionName = ActionHelper.AirAttacking,
				startActionName = ActionHelper.AirAttackStart,
				endSequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.AirAttackEnd),
				interrupt = true,
				predicate = () => (this.CurrentFSMState == FSMStateSet.Jump || this.CurrentFSMState == FSMStateSet.MoveLaunch || this.CurrentFSMState == FSMStateSet.AirIdle) && !this.Controller.State.IsGrounded
			};
			UpdateFSM(FSMStateSet.AirLaunch, context);
			break;
		}
		// The standing attack needs Idle, LongIdle or Jump while grounded. Its exit callback
		// broadcasts the attack-end event.
		case HeroStateType.Attack:
		{
			FSMLaunchingContext context = new FSMLaunchingContext
			{
				sequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.Attack),
				interrupt = true,
				predicate = () => (this.CurrentFSMState == FSMStateSet.Idle || this.CurrentFSMState == FSMStateSet.LongIdle || this.CurrentFSMState == FSMStateSet.Jump) && this.Controller.State.IsGrounded,
				OnExitDone = delegate()
				{
					Messenger.Broadcast(SystemEventType.EN_HERO_ATTACK_END);
				}
			};
			UpdateFSM(FSMStateSet.Launching, context);
			break;
		}
		case HeroStateType.MovingAttack:
		{
			// The Object004 child of Model is hidden for the moving attack and shown again after
			// it. The null checks cover a model that lacks that child.
			Transform trans = Obj.transform.Find("Model").Find("Object004");
			if (trans != null)
			{
				trans.gameObject.SetActive(false);
			}
			FSMMoveLaunchContext context = new FSMMoveLaunchContext
			{
				sequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.MoveAttack),
				OnExitDone = delegate()
				{
					if (trans != null)
					{
						// Showing the child again is handed to FrameScheduler with a count of 1
						// instead of being done inline. The broadcast below is not deferred.
						FrameScheduler<FrameScheduler>.Start(1, delegate()
						{
							trans.gameObject.SetActive(true);
						});
					}
					Messenger.Broadcast(SystemEventType.EN_HERO_ATTACK_END);
				},
				interrupt = true,
				predicate = () => this.CurrentFSMState == FSMStateSet.Move && this.Controller.State.IsGrounded
			};
			UpdateFSM(FSMStateSet.MoveLaunch, context);
			break;
		}
		}
	}
}
