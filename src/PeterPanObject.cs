/*
 * Defines a hero that registers itself with GameObjectManager on construction, sets the inherited
 * vecModelOffset to (40, 0, -500) and forwards all three trigger callbacks to the base class.
 * StartAttack maps each attack type to a launch state of the state machine. Each context's
 * predicate limits when the switch may happen: an air attack from Jump while airborne, a standing
 * attack from Idle, LongIdle or Jump while grounded, and a moving attack from Move while grounded.
 * Any other state type leaves the machine unchanged.
 */
using UnityEngine;
using GALNELOR;

public class PeterPanObject : HeroObject
{
    public PeterPanObject(HeroModel model, Vector3 position) : base(model, position)
    {
        GameObjectManager.Instance().AddAction(this);
        
        vecModelOffset = new Vector3(40f, 0, -500f);
        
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
            case HeroStateType.AirAttack:
                {
                    var context = new FSMAirLaunchContext();
                    context.actionName = ActionHelper.AirIdle;
                    context.startSequencerName = SequencerHelper.GetHeroSequencerName(SequencerHeroType.AirAttack);
                    context.endActionName = ActionHelper.JumpEnd; 
                    // The air context names AirIdle as its action and JumpEnd as its end action,
                    // and it has no exit callback, so no attack-end event is broadcast for air
                    // attacks from here.
                    context.interrupt = true;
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
                        // Both ground attacks broadcast EN_HERO_ATTACK_END through OnExitDone, so
                        // listeners learn when the launch state has been left.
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
