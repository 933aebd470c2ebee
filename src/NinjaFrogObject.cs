/*
 * Defines a hero whose attacks are started by moving its state machine into a launch state. The
 * constructor registers the instance with GameObjectManager. Trigger enter goes to the base
 * handler, while stay and exit are overridden with empty bodies and so skip it. StartAttack builds
 * a context per attack type whose predicate tells when the switch may happen: an air attack only
 * from Jump while off the ground, a standing attack from Idle, LongIdle or Jump on the ground, and
 * a moving attack from Move on the ground. Other state types do nothing.
 */
using UnityEngine;
using GALNELOR;

public class NinjaFrogObject:HeroObject
{
    public NinjaFrogObject(HeroModel model, Vector3 position) : base(model, position)
    {
        GameObjectManager.Instance().AddAction(this);
    }

    public override void TriggerEnter2D(Collider2D collider)
    {
        base.TriggerEnter2D(collider);
    }

    public override  void TriggerStay2D(Collider2D collider)
    {
    }

    public override void TriggerExit2D(Collider2D collider)
    {
    }

    public override void StartAttack(HeroStateType stateType)
    {
        switch (stateType)
        {
            case HeroStateType.AirAttack:
                {
                    var context = new FSMAirLaunchContext();
                    context.actionName = ActionHelper.AirIdle;
                    context.startSequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.AirAttack);
                    context.endActionName = ActionHelper.JumpEnd; 
                    context.interrupt = true;
                    // The lambda reads CurrentFSMState and the grounded flag when it is invoked,
                    // not when the context is built.
                    context.predicate = () => {
                        return CurrentFSMState == FSMStateSet.Jump && Controller.State.IsGrounded == false;
                    };
                   
                    UpdateFSM(FSMStateSet.AirLaunch, context);
                    break;
                }
            case HeroStateType.Attack:
                {
                    FSMLaunchingContext context = new FSMLaunchingContext();
                    context.interrupt = true;
                    context.sequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.Attack);
                    // Only the two ground attacks broadcast EN_HERO_ATTACK_END through OnExitDone;
                    // the air attack sets an end action instead.
                    context.OnExitDone = () => {
                        Messenger.Broadcast(SystemEventType.EN_HERO_ATTACK_END);
                    };
                    context.predicate = () => { return (CurrentFSMState == FSMStateSet.Idle || CurrentFSMState == FSMStateSet.LongIdle || CurrentFSMState == FSMStateSet.Jump) && Controller.State.IsGrounded; };
                    UpdateFSM(FSMStateSet.Launching, context);  
                    break;
                }
            case HeroStateType.MovingAttack:
                {
                    FSMMoveLaunchContext context = new FSMMoveLaunchContext();
                    context.sequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.MoveAttack);
                    context.interrupt = true;
                    context.OnExitDone = () =>
                    {
                        Messenger.Broadcast(SystemEventType.EN_HERO_ATTACK_END);
                    };
                    context.predicate = () => {
                        return CurrentFSMState == FSMStateSet.Move && Controller.State.IsGrounded;
                    };

                    UpdateFSM(FSMStateSet.MoveLaunch, context);
                    break;
                }
        }
        
    }
}
