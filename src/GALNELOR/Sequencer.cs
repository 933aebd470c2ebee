/*
 * Tracks one playing WellFired sequence along with the data it was started with, and shuts it down
 * through OnSequencerFinished. That method cancels any pending delayed-release timer, marks the
 * instance completed, stops the underlying USSequencer and, when forced, raises its
 * PlaybackFinished callback by hand. After HasCompleted is set, a second call only resets the
 * timer.
 */
using System;
using UnityEngine;
using WellFired;

namespace GALNELOR
{
    public class Sequencer : ISequencer
    {
        public bool HasCompleted { get; set; }
        /// <summary>
        /// Sequencer 的唯一 ID。
        /// </summary>
        public int uniqueID;
        public object context;
        public int index;
        public float distance;

        public float duration;
        public string comboSequencer;

        public SchedulerID delayReleaseTimer;
        /// <summary>
        /// Assigning stops the timer currently held through the scheduler before storing the new
        /// one, so replacing or clearing it does not leave the earlier timer unstopped.
        /// </summary>
        public SchedulerID DelayReleaseTimer
        {
            get
            {
                return this.delayReleaseTimer;
            }
            set
            {
                GameTimerScheduler<GameTimerScheduler>.Stop(this.delayReleaseTimer, false);
                this.delayReleaseTimer = value;
            }
        }
        public int comboSkillID;
        public bool skipAction;

        public BaseObject owner;
        public BaseObject relative;
        public TransformAdditional additional;
        public int duplicateCount;
        public int scatterAngle;

        public Vector3 Position { get; set; }
        public Vector3 EulerAngles { get; set; }

        public USSequencer sequencer;
        public bool IsLookingAt()
        {
            return true;
        }

        public void OnSequencerFinished(bool forceComplete = false)
        {
            // The timer is cleared before the completion check, so even a repeat call still stops
            // a pending release.
            this.DelayReleaseTimer = null;

            if (this.HasCompleted)
            {
                return;
            }
            // This is set before Stop is called, so if stopping leads back into this method, the
            // nested call returns early.
            this.HasCompleted = true;
            if (this.sequencer == null)
            {
                return;
            }
            if (this.sequencer != null)
            {
                try
                {

                    this.sequencer.Stop();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
            // Only a forced finish invokes PlaybackFinished directly. Like Stop, the call is
            // wrapped so that a throwing handler is logged rather than escaping.
            if (forceComplete && this.sequencer.PlaybackFinished != null)
            {
                try
                {

                    this.sequencer.PlaybackFinished(this.sequencer);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }
}
