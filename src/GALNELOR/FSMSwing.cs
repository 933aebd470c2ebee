/*
 * Drives one state of the finite state machine: an optional start step, a repeating main step each
 * tick, and an optional end step. Each step is either an actor CrossFade or a named sequencer. The
 * sequencer steps are asynchronous, so Start and End return false until a completion callback sets
 * hasStarted or hasEnded. Process runs the main step only once Start returns true. Enter arms the
 * completion flags, and Exit stops the last sequencer and actor action and resets every flag, so
 * Enter must come before Start, Process or End.
 */
using System;
using UnityEngine;

namespace GALNELOR
{
    // 挥剑FSM
    internal class FSMSwing : IFSMState
    {
        private readonly BaseObject owner;
        /// <summary>
        /// Holds the uniqueID of whichever sequencer started most recently, whether start, main or
        /// end, so Exit can stop it. Zero means none.
        /// </summary>
        private int sequencerID;
        /// <summary>
        /// Any running timer is stopped through the TimerID setter whenever this is replaced or
        /// cleared.
        /// </summary>
        private SchedulerID timerID;

        /// <summary>
        /// Acts as a gate for the start and main sequencers. While it is false, one is still
        /// running and no new one is launched.
        /// </summary>
        private bool seqComplete;
        /// <summary>
        /// Acts as a gate for the end sequencer in the same way, so repeated End calls do not stack
        /// sequencers.
        /// </summary>
        private bool endSeqComplete;

        /// <summary>
        /// Latched true when the start step finishes. Start then returns true at once until Exit
        /// clears it.
        /// </summary>
        private bool hasStarted;
        /// <summary>
        /// Set only when the end sequencer completes. An endActionName path never sets it.
        /// </summary>
        private bool hasEnded;

        private SchedulerID TimerID
        {
            get { return timerID; }
            // Stops the previous timer before replacing it, so assigning null cancels any pending
            // timer. GameTimerScheduler.Stop ignores a null or expired ID.
            set
            {
                GameTimerScheduler.Stop(timerID);
                timerID = value;
            }
        }

        public FSMSwing(IFSM fsm)
        {
            owner = fsm.Owner;
            sequencerID = 0;
        }

        public T GetOwner<T>() where T : BaseObject
        {
            return owner as T;
        }

        /// <summary>
        /// Contexts of any other type are accepted. For a swing context, the predicate decides, and
        /// a null predicate passes.
        /// </summary>
        public bool Verify(IFSMContext context)
        {
            if (context is FSMSwingContext)
            {
                FSMSwingContext swingContext = (FSMSwingContext)context;
                if (swingContext.predicate == null || swingContext.predicate.Invoke())
                    return true;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Sets both completion gates to true so the first Start, Process or End call is allowed to
        /// launch a sequencer. Also cancels any timer and actor tweens left running.
        /// </summary>
        public void Enter(IFSMContext context)
        {
            TimerID = null;
            if (owner.actor != null)
            {
                owner.actor.StopTweens();
            }

            seqComplete = true;
            endSeqComplete = true;
        }

        /// <summary>
        /// Stops the last recorded sequencer before the actor's action, then resets every flag to
        /// false. This keeps the next Enter and Start cycle from inheriting the old progress.
        /// </summary>
        public void Exit(IFSMContext context)
        {
            if (sequencerID != 0)
            {
                SequencerModule.Stop(owner, sequencerID);
            }
            if (owner.actor != null)
            {
                owner.actor.StopAction();
            }

            sequencerID = 0;
            TimerID = null;

            seqComplete = false;
            hasStarted = false;
            hasEnded = false;
            endSeqComplete = false;
        }

        /// <summary>
        /// The unconditional cast throws InvalidCastException for a context of another type. For
        /// example, with only startSequencerName set, the first call launches the sequencer and
        /// returns false, later calls return false while seqComplete is false, and the call after
        /// completion returns true. With neither start name set, it returns true on every call
        /// without setting hasStarted.
        /// </summary>
        public bool Start(IFSMContext context)
        {
            FSMSwingContext swingContext = (FSMSwingContext)context;
            if (hasStarted) return true;

            if (!string.IsNullOrEmpty(swingContext.startActionName))
            {
                if (owner.actor.CrossFade(swingContext.startActionName))
                {
                    hasStarted = true;
                    return true;
                }
                // A failed CrossFade leaves hasStarted false, so the CrossFade is retried on the
                // next call.
                return false;
            }
            else if (!string.IsNullOrEmpty(swingContext.startSequencerName))
            {
                if (!seqComplete)
                    return false;

                seqComplete = false;
                var seqProcessor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(owner);
                // Runs when the sequencer starts and records its ID, overwriting any earlier one,
                // so Exit stops the newest sequencer.
                Action<Sequencer> onStartCallback = sequencer =>
                {
                    sequencerID = sequencer.uniqueID;
                };
                seqProcessor.Play(swingContext.startSequencerName, onStartCallback,
                    seq =>
                    {
                        hasStarted = true;
                        seqComplete = true;
                    });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true immediately for non-swing contexts or when no end name is set. With
        /// endActionName, it returns the CrossFade result on every call. With endSequencerName, it
        /// behaves like Start: false while playing, then true once the completion callback sets
        /// hasEnded.
        /// </summary>
        public bool End(IFSMContext context)
        {
            if (hasEnded) return true;

            if (context is FSMSwingContext)
            {
                FSMSwingContext swingContext = (FSMSwingContext)context;
                if (!string.IsNullOrEmpty(swingContext.endActionName))
                {
                    return owner.actor.CrossFade(swingContext.endActionName);
                }
                else if (!string.IsNullOrEmpty(swingContext.endSequencerName))
                {
                    if (!endSeqComplete)
                        return false;

                    endSeqComplete = false;
                    var seqProcessor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(owner);
                    Action<Sequencer> onStartCallback = sequencer =>
                    {
                        sequencerID = sequencer.uniqueID;
                    };
                    seqProcessor.Play(swingContext.endSequencerName, onStartCallback,
                        seq =>
                        {
                            hasEnded = true;
                            endSeqComplete = true;
                        });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing until Start returns true. After that, each tick crossfades actionName with
        /// zero fade time and invokes OnProcess. It also replays the main sequencer whenever the
        /// previous one has completed, so the main sequencer loops for as long as the state is
        /// processed.
        /// </summary>
        public void Process(IFSMContext context)
        {
            if (Start(context))
            {
                FSMSwingContext swingContext = (FSMSwingContext)context;
                if (!string.IsNullOrEmpty(swingContext.actionName))
                {
                    owner.actor.CrossFade(swingContext.actionName, 0f);
                }
                if (swingContext.OnProcess != null)
                {
                    swingContext.OnProcess.Invoke();
                }
                if (!string.IsNullOrEmpty(swingContext.sequencerName))
                {
                    // A main sequencer is still playing, so the replay is skipped until its
                    // completion callback sets seqComplete again.
                    if (!seqComplete)
                        return;

                    seqComplete = false;
                    var seqProcessor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(owner);
                    Action<Sequencer> onStartCallback = sequencer =>
                    {
                        sequencerID = sequencer.uniqueID;
                    };
                    seqProcessor.Play(swingContext.sequencerName, onStartCallback,
                        seq =>
                        {
                            seqComplete = true;
                        });
                }
            }
        }
    }
}
