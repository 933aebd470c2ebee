/*
 * Provides a per-frame timer list that a MonoBehaviour singleton ticks from Update. Subclasses
 * decide how delay counts down. StartScheduler adds an entry and returns a SchedulerID,
 * StopScheduler marks that ID expired, and the next Update drops expired entries. Due entries are
 * then either rescheduled or expired and removed, and their callbacks run after the scan. The
 * static Scheduler class supplies exception-logging invoke helpers and coroutine helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALNELOR
{
    public class Scheduler
    {
        public static readonly uint InvalidTimeID = 0u;

        /// <summary>
        /// Returns true when the predicate throws, including when it is null, after logging the
        /// exception. A looping caller therefore stops instead of retrying a failing predicate.
        /// </summary>
        public static bool TryCatchPredicate(Predicate predicate)
        {
            try
            {
                return predicate.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        public static void TryCatchAction(Action action)
        {
            try
            {
                if (action != null)
                {
                    action.Invoke();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public static IEnumerator WaitForSeconds(float time)
        {
            yield return new WaitForSeconds(time);
        }

        /// <summary>
        /// Loops until the coroutine is stopped, calling back after each wait. An exception is
        /// logged and does not end the loop.
        /// </summary>
        public static IEnumerator DelayCallPerSeconds(float time, Action callback)
        {
            while (true)
            {
                yield return new WaitForSeconds(time);
                TryCatchAction(callback);
            }
        }

        /// <summary>
        /// Ends at the first wait after which the predicate returns true or throws.
        /// </summary>
        public static IEnumerator DelayCallPerSeconds(float time, Predicate callback)
        {
            while (true)
            {
                yield return new WaitForSeconds(time);
                if (TryCatchPredicate(callback))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// With zero or negative frames, the callback runs on the coroutine's first step without
        /// waiting.
        /// </summary>
        public static IEnumerator DelayCallWithFrames(int frames, Action callback)
        {
            for (int i = 0; i < frames; ++i)
            {
                yield return new WaitForEndOfFrame();
            }

            TryCatchAction(callback);
        }
    }

    public abstract class Scheduler<T> : MonoSingleton<T> where T : Scheduler<T>
    {
        private const int kDefCapacity = 64;
        /// <summary>
        /// Holds the last ID issued and is the starting point for the next search, so IDs grow
        /// upward and skip any still held by a live timer.
        /// </summary>
        private uint currentTimerID = 0u;
        private readonly List<SchedulerCallback> timers = new List<SchedulerCallback>(kDefCapacity);
        protected abstract SchedulerCallback OnCallbackInfoUpdate(SchedulerCallback action);

        /// <summary>
        /// A zero or negative delay runs the callback at once. Without a repeat it returns the
        /// already expired InvalidID, which Stop rejects. With a repeat, the entry is still added
        /// with a non-positive delay, so the first Update fires it again before the interval takes
        /// over.
        /// </summary>
        public SchedulerID StartScheduler(float delay, float repeatingInterval, Action callback)
        {
            if (delay <= 0.0f)
            {
                Scheduler.TryCatchAction(callback);
                if (repeatingInterval <= 0.0f)
                {
                    return SchedulerID.InvalidID;
                }
            }

            var sd = new SchedulerCallback();
            sd.delay = delay;
            sd.repeatingInterval = repeatingInterval;
            sd.Callback = callback;
            currentTimerID = SafeGenerateTimerID();
            sd.schedulerID = new SchedulerID(currentTimerID);
            timers.Add(sd);
            return sd.schedulerID;
        }

        /// <summary>
        /// Never issues the invalid ID 0 or an ID already held by a timer in the list. For example,
        /// with timers holding 1 and 2 and currentTimerID at 2, it finds 2, moves to 3, rescans,
        /// and returns 3. Wrapping past uint.MaxValue lands on 0, which is skipped.
        /// </summary>
        private uint SafeGenerateTimerID()
        {
            if (currentTimerID == Scheduler.InvalidTimeID)
            {
                currentTimerID++;
            }

            bool found = false;
            do
            {
                found = false;
                for (int i = 0; i < timers.Count; ++i)
                {
                    if ( timers[i].schedulerID.TimerID == currentTimerID )
                    {
                        found = true;
                        currentTimerID++;
                        if (currentTimerID == Scheduler.InvalidTimeID)
                        {
                            currentTimerID++;
                        }
                        break;
                    }
                }
            } while (found);

            return currentTimerID;
        }
        
        public bool StopScheduler(SchedulerID timerID, bool forceCompleted = false)
        {
            if (timerID == null || timerID.IsExpired) return false;
            return StopScheduler(timers, timerID, forceCompleted);
        }

        /// <summary>
        /// Scans from the end and stops at the first match. Expiring the shared SchedulerID object
        /// marks the struct entry stopped without writing it back; Update removes it on the next
        /// frame. forceCompleted runs the callback immediately.
        /// </summary>
        private static bool StopScheduler(List<SchedulerCallback> list, SchedulerID timerID, bool forceCompleted)
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                var entry = list[i];
                if (entry.schedulerID.Equals( timerID ))
                {
                    entry.schedulerID.Expire();
                    if (forceCompleted)
                    {
                        Scheduler.TryCatchAction(entry.Callback);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Iterates backwards so RemoveAt does not shift entries not yet visited. Because entries
        /// are structs, each updated copy must be stored back through timers[i] or the countdown is
        /// lost. Due callbacks are gathered first and launched after the loop, so a callback that
        /// starts or stops timers does not change the list being scanned.
        /// </summary>
        private void Update()
        {
            var delaySchedulers = new List<SchedulerCallback>();
            for (int i = timers.Count - 1; i >= 0; --i)
            {
                var entry = timers[i];
                if (entry.IsStopped)
                {
                    timers.RemoveAt(i);
                    continue;
                }

                entry = OnCallbackInfoUpdate(entry);

                if (entry.delay <= 0.0f)
                {
                    if (entry.repeatingInterval > 0.0f)
                    {
                        entry.delay = entry.repeatingInterval;
                        timers[i] = entry;
                    }
                    else
                    {
                        entry.schedulerID.Expire();
                        timers.RemoveAt(i);
                    }
                    // A repeating entry has already been reset to its interval here. A one-shot
                    // entry has already been expired and removed, so stopping it from inside its
                    // own callback returns false.
                    delaySchedulers.Add(entry);
                }
                else
                {
                    timers[i] = entry;
                }
            }

            this.OnCallbackLaunch(delaySchedulers);
        }

        /// <summary>
        /// The list was filled from the end of timers, so iterating it backwards runs due callbacks
        /// in the order they were added. For example, with due timers A then B, the list holds B,
        /// A, and A runs first.
        /// </summary>
        protected virtual void OnCallbackLaunch(List<SchedulerCallback> callbacks)
        {
            for (int i = callbacks.Count - 1; i >= 0; --i)
            {
                Scheduler.TryCatchAction(callbacks[i].Callback);
            }
        }

        /// <summary>
        /// Clears pending timers and resets the ID counter before the singleton base cleanup runs.
        /// </summary>
        void OnDestroy()
        {
            timers.Clear();
            currentTimerID = 0u;
            base.OnDestroy();
        }
    }

    /// <summary>
    /// A struct copied on every read, whose schedulerID is a shared reference. Expiring that ID is
    /// visible to every copy of the entry and to the caller's handle.
    /// </summary>
    public struct SchedulerCallback
    {
        public float delay;
        public Action Callback;
        public SchedulerID schedulerID;
        public float repeatingInterval;
        public bool IsStopped { get { return schedulerID.IsExpired; } }
    }

    /// <summary>
    /// A handle returned to callers and shared with the scheduler's entry. The scheduler's Expire
    /// call sets it to 0, after which IsExpired is true and Stop returns false.
    /// </summary>
    public class SchedulerID
    {
        public static readonly SchedulerID InvalidID = new SchedulerID(Scheduler.InvalidTimeID);

        private uint timerID;
        public uint TimerID { get { return this.timerID; } }

        public SchedulerID(uint timerID)
        {
            this.timerID = timerID;
        }

        public bool IsExpired
        {
            get { return this.TimerID == Scheduler.InvalidTimeID; }
        }

        internal void Expire()
        {
            this.timerID = Scheduler.InvalidTimeID;
        }

        /// <summary>
        /// Compares only the numeric IDs. Expired handles all compare equal because each holds 0,
        /// which is why the Stop paths check IsExpired first.
        /// </summary>
        public bool Equals(SchedulerID obj)
        {
            return this.TimerID == obj.TimerID;
        }

        public override string ToString()
        {
            return this.timerID.ToString();
        }
    }
}
