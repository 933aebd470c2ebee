/*
 * Counts scheduler delays in frames rather than seconds by subtracting one from each pending entry
 * on every Update of the shared scheduler instance. For example, Start(3, cb) goes 3, 2, 1, 0 and
 * fires on the third Update.
 */
using System;
using UnityEngine;

namespace GALNELOR
{
    public class FrameScheduler<T> : Scheduler<T> where T : Scheduler<T>
    {
        public static SchedulerID Start(int frames, Action callback)
        {
            return MonoSingleton<T>.Instance.StartScheduler(frames, 0.0f, callback);
        }

        public static SchedulerID Start(int frames, float repeatingInterval, Action callback)
        {
            return MonoSingleton<T>.Instance.StartScheduler(frames, repeatingInterval, callback);
        }

        /// <summary>
        /// Returns false for a null or already expired ID before reaching the instance. Passing
        /// forceCompleted runs the callback once as the timer is cancelled.
        /// </summary>
        public static bool Stop(SchedulerID timerID, bool forceCompleted = false)
        {
            if (timerID == null || timerID.IsExpired) return false;
            return MonoSingleton<T>.Instance.StopScheduler(timerID, forceCompleted);
        }

        protected override SchedulerCallback OnCallbackInfoUpdate(SchedulerCallback action)
        {
            action.delay -= 1.0f;
            return action;
        }
    }

    public class FrameScheduler : FrameScheduler<FrameScheduler>
    {
    }
}
