/*
 * Hero object for this character: it registers itself with the game object manager at construction
 * and sends ground, air and moving attacks alike into one air-launch FSM state. Trigger enter
 * defers to the base class, while stay and exit do nothing.
 */
using GALNELOR;
using UnityEngine;

public class AladdinObject : HeroObject
{
	public AladdinObject(HeroModel model, Vector3 position) : base(model, position)
	{
		ISingleton<GameObjectManager>.Instance().AddAction(this, 0);
	}

	public override void TriggerEnter2D(Collider2D collider)
	{
		base.TriggerEnter2D(collider);
	}

	public override void TriggerStay2D(Collider2D collider)
	{
	}

	public override void TriggerExit2D(Collider2D collider)
	{
	}

	public override void StartAttack(HeroStateType stateType)
	{
		// All three attack types share the same context: the air attack action, the attack
		// sequencer, and jump end afterwards. Any other state type starts nothing.
		switch (stateType)
		{
		case HeroStateType.Attack:
		case HeroStateType.AirAttack:
		case HeroStateType.MovingAttack:
		{
			FSMAirLaunchContext context = new FSMAirLaunchContext
			{
				actionName = ActionHelper.AirAttack,
				startSequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.Attack),
				endActionName = ActionHelper.JumpEnd,
				interrupt = true
			};
			UpdateFSM(FSMStateSet.AirLaunch, context);
			break;
		}
		}
	}
}
