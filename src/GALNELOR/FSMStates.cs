/*
 * States of a BaseObject's state machine, all driven by one shared phase engine. Each concrete
 * state accepts only its own context type and copies the fields it uses into an FSMSwingContext,
 * so the context type decides which phases exist and whether Verify checks a predicate.
 * FSMPhaseState latches each phase with flags: Enter clears them, Process drives the start phase
 * and then the body each tick, End is polled until true, and Exit stops the tracked sequencer and
 * the action. Sequencers report completion through callbacks that set those flags.
 */
namespace GALNELOR
{
    /// <summary>
    /// A state in three phases, as FSMSwing: the start action or start sequencer; then on each
    /// tick the action, OnProcess and the sequencer; then, once End is asked, the end action or
    /// end sequencer. A launch plays its sequencer once and cannot end before it completes; a
    /// looping state replays it each time it completes and may end at any time. Empty names are
    /// skipped, so a launch with no sequencer ends at once.
    /// </summary>
    internal abstract class FSMPhaseState : IFSMState
    {
        protected readonly BaseObject owner;
        /// <summary>
        /// True for idle, move, jump and flying, which replay their sequencer; false for the
        /// launches and long idle, whose End waits for one full play.
        /// </summary>
        private readonly bool bLoop;
        /// <summary>
        /// Saved at Enter so that Exit runs the entered context's OnExitDone, whatever context Exit
        /// itself is handed.
        /// </summary>
        private FSMSwingContext entered;
        /// <summary>
        /// uniqueID of the last sequencer started, or 0 once it completes; this is the only one
        /// Exit stops.
        /// </summary>
        private int sequencerID;
        /// <summary>
        /// startPlaying, seqPlaying and endPlaying keep a sequencer from being launched again on
        /// every tick while it runs; seqDone records that the body sequencer finished, or that
        /// there is none.
        /// </summary>
        private bool hasStarted, startPlaying, seqPlaying, seqDone, endPlaying, hasEnded;

        protected FSMPhaseState(IFSM fsm, bool loop)
        {
            owner = fsm.Owner;
            bLoop = loop;
        }

        /// <summary>
        /// The context in the form of a swing's, or null for a context of another state.
        /// </summary>
        protected abstract FSMSwingContext? Read(IFSMContext context);

        /// <summary>
        /// Passes for this state's context when its predicate is null or returns true.
        /// </summary>
        public bool Verify(IFSMContext context)
        {
            var c = Read(context);
            return c != null && (c.Value.predicate == null || c.Value.predicate());
        }

        public void Enter(IFSMContext context)
        {
            // A context of another type leaves entered at its default value, so Exit then has no
            // OnExitDone to run.
            entered = Read(context).GetValueOrDefault();
            // Clearing the flags here makes every entry replay the start phase, even when the same
            // state is entered again.
            Reset();
            if (entered.OnEnterDone != null)
                entered.OnEnterDone();
        }

        /// <summary>
        /// Stops the sequencer in flight and the action, then runs OnExitDone of the context the
        /// state was entered with.
        /// </summary>
        public void Exit(IFSMContext context)
        {
            if (sequencerID != 0)
                SequencerModule.Stop(owner, sequencerID);
            if (owner.actor != null)
                owner.actor.StopAction();
            Reset();
            if (entered.OnExitDone != null)
                entered.OnExitDone();
        }

        /// <summary>
        /// True once the start action has been taken or the start sequencer has completed.
        /// </summary>
        public bool Start(IFSMContext context)
        {
            if (hasStarted)
                return true;

            var c = Read(context).GetValueOrDefault();
            // An action wins over a start sequencer. hasStarted stays false while the actor is
            // missing or its model is hidden, since CrossFade then returns false, so Process skips
            // the body and the next tick tries again.
            if (!string.IsNullOrEmpty(c.startActionName))
                return hasStarted = owner.actor != null && owner.actor.CrossFade(c.startActionName);
            if (!string.IsNullOrEmpty(c.startSequencerName))
            {
                if (!startPlaying)
                {
                    startPlaying = true;
                    Play(c.startSequencerName, () => hasStarted = true);
                }
                return hasStarted;
            }
            return hasStarted = true;
        }

        public void Process(IFSMContext context)
        {
            if (!Start(context))
                return;

            var c = Read(context).GetValueOrDefault();
            // Asked again every tick with no fade; Actor keeps an action that is already playing,
            // so this does not restart it.
            if (!string.IsNullOrEmpty(c.actionName) && owner.actor != null)
                owner.actor.CrossFade(c.actionName, 0f);
            if (c.OnProcess != null)
                c.OnProcess();
            if (string.IsNullOrEmpty(c.sequencerName))
            {
                seqDone = true;
            }
            else if (!seqPlaying && (bLoop || !seqDone))
            {
                seqPlaying = true;
                Play(c.sequencerName, () =>
                {
                    // Clearing seqPlaying here makes a loop restart on the next Process, one tick
                    // after completion.
                    seqPlaying = false;
                    seqDone = true;
                });
            }
        }

        /// <summary>
        /// False until a launch's sequencer has completed; then runs the end phase and reports
        /// true once it is over.
        /// </summary>
        public bool End(IFSMContext context)
        {
            if (hasEnded)
                return true;
            // seqDone is only set inside Process after Start succeeds, so a launch polled before
            // its first body tick returns false even with no sequencer named.
            if (!bLoop && !seqDone)
                return false;

            var c = Read(context).GetValueOrDefault();
            // Same precedence as the start phase: an end action is used and any end sequencer
            // ignored; a failed CrossFade leaves hasEnded false for the next poll.
            if (!string.IsNullOrEmpty(c.endActionName))
                return hasEnded = owner.actor != null && owner.actor.CrossFade(c.endActionName);
            if (!string.IsNullOrEmpty(c.endSequencerName))
            {
                if (!endPlaying)
                {
                    endPlaying = true;
                    Play(c.endSequencerName, () => hasEnded = true);
                }
                return hasEnded;
            }
            return hasEnded = true;
        }

        private void Play(string sequencerName, Action onCompleted)
        {
            var seqProcessor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(owner);
            // The first callback records the new sequencer's uniqueID when it starts; the second
            // runs on completion.
            seqProcessor.Play(sequencerName, seq => sequencerID = seq.uniqueID,
                seq =>
                {
                    // Only the tracked sequencer clears sequencerID, so an older one finishing
                    // late does not erase the ID of a newer one that Exit must stop.
                    if (sequencerID == seq.uniqueID)
                        sequencerID = 0;
                    onCompleted();
                });
        }

        private void Reset()
        {
            sequencerID = 0;
            hasStarted = startPlaying = seqPlaying = seqDone = endPlaying = hasEnded = false;
        }
    }

    // 待机
    internal class FSMIdle : FSMPhaseState
    {
        /// <summary>
        /// Loops an action alone: with no sequencer and no end names, End succeeds as soon as it is
        /// polled. No predicate is carried, so Verify passes for any FSMIdleContext.
        /// </summary>
        public FSMIdle(IFSM fsm) : base(fsm, true) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMIdleContext))
                return null;
            var c = (FSMIdleContext)context;
            return new FSMSwingContext { actionName = c.actionName };
        }
    }

    // 长时间待机: 动作与序列各播一次
    internal class FSMLongIdle : FSMPhaseState
    {
        /// <summary>
        /// Plays once: End waits until the sequencer has finished a single time, or only for the
        /// first body tick when none is named.
        /// </summary>
        public FSMLongIdle(IFSM fsm) : base(fsm, false) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMLongIdleContext))
                return null;
            var c = (FSMLongIdleContext)context;
            return new FSMSwingContext { actionName = c.actionName, sequencerName = c.sequencerName };
        }
    }

    // 移动: 序列循环播放
    internal class FSMMove : FSMPhaseState
    {
        /// <summary>
        /// The sequencer replays on every completion; the context's predicate gates Verify.
        /// </summary>
        public FSMMove(IFSM fsm) : base(fsm, true) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMMoveContext))
                return null;
            var c = (FSMMoveContext)context;
            return new FSMSwingContext { sequencerName = c.sequencerName, predicate = c.predicate };
        }
    }

    internal class FSMJump : FSMPhaseState
    {
        /// <summary>
        /// No body sequencer, so the state can end whenever asked; when the context names both, the
        /// end action is used rather than the end sequencer.
        /// </summary>
        public FSMJump(IFSM fsm) : base(fsm, true) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMJumpContext))
                return null;
            var c = (FSMJumpContext)context;
            return new FSMSwingContext
            {
                actionName = c.actionName, predicate = c.predicate, startActionName = c.startActionName,
                endActionName = c.endActionName, endSequencerName = c.endSequencerName
            };
        }
    }

    // 战斗发射
    internal class FSMLaunching : FSMPhaseState
    {
        /// <summary>
        /// Carries no start or end names, so it starts at once and ends as soon as its sequencer
        /// completes.
        /// </summary>
        public FSMLaunching(IFSM fsm) : base(fsm, false) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMLaunchingContext))
                return null;
            var c = (FSMLaunchingContext)context;
            return new FSMSwingContext
            {
                sequencerName = c.sequencerName, actionName = c.actionName, predicate = c.predicate,
                OnEnterDone = c.OnEnterDone, OnExitDone = c.OnExitDone
            };
        }
    }

    // 移动发射
    internal class FSMMoveLaunch : FSMPhaseState
    {
        /// <summary>
        /// Copies every field, so all three phases apply, and as a launch it cannot end before its
        /// body sequencer finishes.
        /// </summary>
        public FSMMoveLaunch(IFSM fsm) : base(fsm, false) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMMoveLaunchContext))
                return null;
            var c = (FSMMoveLaunchContext)context;
            return new FSMSwingContext
            {
                actionName = c.actionName, sequencerName = c.sequencerName, predicate = c.predicate,
                startActionName = c.startActionName, startSequencerName = c.startSequencerName,
                endActionName = c.endActionName, endSequencerName = c.endSequencerName,
                OnEnterDone = c.OnEnterDone, OnProcess = c.OnProcess, OnExitDone = c.OnExitDone
            };
        }
    }

    // 空中发射
    internal class FSMAirLaunch : FSMPhaseState
    {
        /// <summary>
        /// Same mapping as FSMMoveLaunch, read from FSMAirLaunchContext.
        /// </summary>
        public FSMAirLaunch(IFSM fsm) : base(fsm, false) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMAirLaunchContext))
                return null;
            var c = (FSMAirLaunchContext)context;
            return new FSMSwingContext
            {
                actionName = c.actionName, sequencerName = c.sequencerName, predicate = c.predicate,
                startActionName = c.startActionName, startSequencerName = c.startSequencerName,
                endActionName = c.endActionName, endSequencerName = c.endSequencerName,
                OnEnterDone = c.OnEnterDone, OnProcess = c.OnProcess, OnExitDone = c.OnExitDone
            };
        }
    }

    // 飞行
    internal class FSMFlying : FSMPhaseState
    {
        /// <summary>
        /// Same mapping as the launches, but looping: the sequencer replays and End may begin at
        /// any time.
        /// </summary>
        public FSMFlying(IFSM fsm) : base(fsm, true) { }

        protected override FSMSwingContext? Read(IFSMContext context)
        {
            if (!(context is FSMFlyingContext))
                return null;
            var c = (FSMFlyingContext)context;
            return new FSMSwingContext
            {
                actionName = c.actionName, sequencerName = c.sequencerName, predicate = c.predicate,
                startActionName = c.startActionName, startSequencerName = c.startSequencerName,
                endActionName = c.endActionName, endSequencerName = c.endSequencerName,
                OnEnterDone = c.OnEnterDone, OnProcess = c.OnProcess, OnExitDone = c.OnExitDone
            };
        }
    }
}
