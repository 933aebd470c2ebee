/*
 * A state-machine state for idling in the air. Only an FSMAirIdleContext whose optional predicate
 * passes can enter it. Each Process call replays the air-idle action, and Exit stops that action.
 * Start and End never block the transition.
 */
using UnityEngine;

namespace GALNELOR {
    class FSMAirIdle : IFSMState
    {
        /// <summary>
        /// Taken from the FSM at construction and never reassigned, so the state stays bound to one
        /// object.
        /// </summary>
        readonly BaseObject owner;

        public FSMAirIdle(IFSM fsm)
        {
            owner = fsm.Owner;
        }

        public T GetOwner<T>() where T : BaseObject
        {
            return owner as T;
        }

        /// <summary>
        /// Any other context type is rejected, and a null predicate counts as always allowed.
        /// </summary>
        public bool Verify(IFSMContext context)
        {
            if(context is FSMAirIdleContext) {
                var airIdleContext = (FSMAirIdleContext)context;
                if(airIdleContext.predicate == null || airIdleContext.predicate())
                    return true;
            }

            return false;
        }

        public void Enter(IFSMContext context)
        {

        }

        public void Exit(IFSMContext context)
        {
            if (owner.actor != null) {
                // 对象载入动作资源没有那么快!
                owner.actor.StopAction();
            }
        }

        /// <summary>
        /// Returns true with no checks, so entering never waits on this state.
        /// </summary>
        public bool Start(IFSMContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns true with no checks, so leaving never waits on this state.
        /// </summary>
        public bool End(IFSMContext context)
        {
            return true;
        }

        /// <summary>
        /// Replays the air-idle action on every Process call once owner.actor is set, as Exit
        /// checks.
        /// </summary>
        public void Process(IFSMContext context)
        {
            if (owner.actor != null)
                owner.actor.Play(ActionHelper.AirIdle);
        }
    }
}
