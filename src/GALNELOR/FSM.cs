/*
 * Runs a finite state machine for one owner object, mapping state names to IFSMState handlers and
 * routing each lifecycle call to the handler of the named or current state. A caller normally
 * checks a destination with Verify, switches to it with Enter, calls Process each tick, polls End,
 * and then calls Exit. Exit records PreState and resets CurrentState to Invalid. Enter does not
 * call Exit on the state being left, so the caller must exit first or that state's Exit never runs
 * and PreState is not updated. The context structs carry per-state parameters such as action and
 * sequencer names, an optional predicate, callbacks and an interrupt flag. FSMEvents and
 * FSMStateSet hold the string keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALNELOR
{
    internal class FSM<T> : IFSM where T : BaseObject
    {
        /// <summary>
        /// Stored with its concrete type T but exposed only as BaseObject through Owner, which
        /// state handlers such as FSMSwing read in their constructors.
        /// </summary>
        private readonly T owner;
        /// <summary>
        /// Holds one handler per state name, keyed by the FSMStateSet strings. Registering the same
        /// name again replaces the earlier handler.
        /// </summary>
        private readonly Dictionary<string, IFSMState> states = new Dictionary<string, IFSMState>();

        public FSM(T owner)
        {
            this.owner = owner;
            // Starting at Invalid means Process, End and Exit find no handler until Enter
            // succeeds, unless a handler has been registered under that same name.
            CurrentState = FSMStateSet.Invalid;
        }

        public BaseObject Owner
        {
            get { return owner; }
        }

        public string CurrentState { get; set; }

        /// <summary>
        /// PreState is written only by Exit, and only when a current handler exists. It holds the
        /// name of the state that was left.
        /// </summary>
        public string PreState { get; set; }

        /// <summary>
        /// Context is set only by Enter. Exit does not clear it, so after Exit it still holds the
        /// context of the last state entered.
        /// </summary>
        public IFSMContext Context { get; private set; }

        /// <summary>
        /// Returns null for an unregistered name, where TryGet returns false instead. Both go
        /// through Dictionary.TryGetValue, which throws on a null key.
        /// </summary>
        public IFSMState Get(string state)
        {
            IFSMState res;
            states.TryGetValue(state, out res);
            return res;
        }

        public bool TryGet(string state, out IFSMState stateObj)
        {
            return states.TryGetValue(state, out stateObj);
        }

        /// <summary>
        /// Passing a null handler unregisters the name instead of storing null, so every stored
        /// handler is non-null.
        /// </summary>
        public void Set(string state, IFSMState stateObj)
        {
            if (stateObj == null)
            {
                states.Remove(state);
                return;
            }

            states[state] = stateObj;
        }

        public void Clear()
        {
            states.Clear();
        }

        /// <summary>
        /// Returns false for an unregistered destination. Otherwise the handler decides; for
        /// example, FSMSwing accepts when its predicate is null or returns true.
        /// </summary>
        public bool Verify(string destState, IFSMContext context)
        {
            IFSMState stateObj;
            if (TryGet(destState, out stateObj))
            {
                return stateObj.Verify(context);
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the destination is unregistered, leaving CurrentState and Context
        /// unchanged. CurrentState and Context are assigned before the handler's Enter runs, so the
        /// handler already sees itself as current.
        /// </summary>
        public void Enter(string destState, IFSMContext context)
        {
            IFSMState stateObj;
            if (TryGet(destState, out stateObj))
            {
                CurrentState = destState;
                Context = context;
                stateObj.Enter(context);
            }
        }

        /// <summary>
        /// Passes the caller's context to the current handler, not the stored Context property.
        /// After Exit, CurrentState is Invalid, so this is a no-op until the next Enter.
        /// </summary>
        public void Process(IFSMContext context)
        {
            IFSMState stateObj;
            if (TryGet(CurrentState, out stateObj))
            {
                stateObj.Process(context);
            }
        }

        /// <summary>
        /// Returns true without consulting any handler or using the context.
        /// </summary>
        public bool Start(IFSMContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns false when there is no current handler, so a caller waiting for End to turn true
        /// keeps waiting after Exit.
        /// </summary>
        public bool End(IFSMContext context)
        {
            IFSMState stateObj;
            if (TryGet(CurrentState, out stateObj))
            {
                return stateObj.End(context);
            }
            return false;
        }

        /// <summary>
        /// The handler's Exit runs while CurrentState still names it. PreState and CurrentState
        /// change only afterwards, and only if a handler was found.
        /// </summary>
        public void Exit(IFSMContext context)
        {
            IFSMState stateObj;
            if (TryGet(CurrentState, out stateObj))
            {
                stateObj.Exit(context);
                PreState = CurrentState;
                CurrentState = FSMStateSet.Invalid;
            }
        }
    }

    /// <summary>
    /// Every context struct implements Interrupt by returning its own interrupt field. Being
    /// structs, they are boxed when passed as IFSMContext, so a handler reads the field values as
    /// they were when the context was boxed.
    /// </summary>
    public struct FSMIdleContext : IFSMContext
    {
        public string actionName;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMAirIdleContext : IFSMContext
    {
        public string actionName;
        public bool interrupt;
        /// <summary>
        /// The predicate is invoked with no arguments and returns a bool. FSMSwing treats a null
        /// predicate as passing.
        /// </summary>
        public Predicate predicate;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMMoveContext : IFSMContext
    {
        public string sequencerName;
        public Predicate predicate;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMJumpContext : IFSMContext
    {
        public string actionName;
        public Predicate predicate;
        public string startActionName;
        public string endActionName;
        public string endSequencerName;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMContinueContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMMutexContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endSequencerName;
        public string endActionName;
        public Action OnProcess;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMOnceContext : IFSMContext
    {
        public string actionName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMProvokeContext : IFSMContext
    {
        public string actionName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMPushContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public string endSequencerName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMDashContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public string endSequencerName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMLaunchingContext : IFSMContext
    {
        public string sequencerName;
        public string actionName;
        public Predicate predicate;
        public bool interrupt;
        public Action OnEnterDone;
        public Action OnExitDone;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMAirLaunchContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public string endSequencerName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMMoveLaunchContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public string endSequencerName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMFlyingContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public string endSequencerName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    /// <summary>
    /// FSMSwing reads the name fields, predicate and OnProcess from this struct. Each name is
    /// tested with IsNullOrEmpty, so leaving one null or empty skips that step.
    /// </summary>
    public struct FSMSwingContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public string endSequencerName;
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMDefenceContext : IFSMContext
    {
        public string actionName;
        public Predicate predicate;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;        
        public Action OnEnterDone;
        public Action OnProcess;
        public Action OnExitDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMResponsingContext : IFSMContext
    {
        public string actionName;
        public bool interrupt;
        public Action OnEnterDone;
        public Action OnExitDone;
        public Action OnProcess;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMDeadContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public bool interrupt;
        public Action OnExitDone;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMLongIdleContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    public struct FSMBornContext : IFSMContext
    {
        public string actionName;
        public string sequencerName;
        public string startActionName;
        public string startSequencerName;
        public string endActionName;
        public Action OnEnterDone;
        public Action OnExitDone;
        public Action OnProcessDone;
        public bool interrupt;

        public bool Interrupt()
        {
            return interrupt;
        }
    }

    // 事件名号
    public class FSMEvents
    {
        /// <summary>
        /// Event name strings kept as static readonly fields. Using these fields keeps the names
        /// consistent for any code that raises or listens to them.
        /// </summary>
        public static readonly string OnBoneDone = "OnFSMBoneDone";
        public static readonly string OnResponseStarted = "OnFSMResponseStarted";
        public static readonly string OnResponseDone = "OnFSMResponseDone";
        public static readonly string OnDeadDone = "OnFSMDeadDone";
    }

    // 状态名号
    public class FSMStateSet
    {
        // 停止状态
        public static readonly string Invalid = string.Empty;
        /// <summary>
        /// Each of these names is a key for FSM.Set and FSM.Enter. Invalid is the value FSM uses
        /// for having no current state.
        /// </summary>
        public static readonly string Born = "Born";
        public static readonly string Idle = "Idle";
        // 空中待机
        public static readonly string AirIdle = "AirIdle";
        // 战斗待机
        public static readonly string Move = "Move";
        public static readonly string Jump = "Jump";
        // Idle后的后续动作
        public static readonly string Continue = "Continue";
        // 切换状态
        public static readonly string Mutex = "Mutex";
        // 一次性状态
        public static readonly string Once = "Once";
        // 战斗发射
        public static readonly string Launching = "Launching";
        public static readonly string MoveLaunch = "MoveLaunch";
        // 空中发射
        public static readonly string AirLaunch = "AirLaunch";
        // 响应
        public static readonly string Responsing = "Responsing";
        // 死亡
        public static readonly string Dead = "Dead";
        // 长时间待机
        public static readonly string LongIdle = "LongIdle";
        // 挑衅动作 
        public static readonly string Provoke = "Provoke";
        // 防御动作
        public static readonly string Defence = "Defence";
        // 推
        public static readonly string Push = "Push";
        // 冲刺
        public static readonly string Dash = "Dash";
        // 飞行
        public static readonly string Flying = "Flying";
        // 挥剑
        public static readonly string Swing = "Swing";
    }
}
