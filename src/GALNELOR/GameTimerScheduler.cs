/*
 * Counts scheduler delays in seconds by subtracting the frame's Time.deltaTime, so the countdown
 * follows Unity's scaled time. For example, Start(0.5f, cb) at a steady 60 frames per second fires
 * after about 30 Updates. Before firing, the due callbacks of one Update are sorted by their
 * stored delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GALNELOR
{
    public class GameTimerScheduler<T> : Scheduler<T> where T : Scheduler<T>
    {
        public static SchedulerID Start(float seconds, Action callback)
        {
            return MonoSingleton<T>.Instance.StartScheduler(seconds, 0.0f, callback);
        }

        public static SchedulerID Start(float seconds, float repeatingInterval, Action callback)
        {
            return MonoSingleton<T>.Instance.StartScheduler(seconds, repeatingInterval, callback);
        }

        public static bool Stop(SchedulerID timerID, bool forceCompleted = false)
        {
            if (timerID == null || timerID.IsExpired) return false;
            return MonoSingleton<T>.Instance.StopScheduler(timerID, forceCompleted);
        }

        protected override SchedulerCallback OnCallbackInfoUpdate(SchedulerCallback action)
        {
            action.delay -= Time.deltaTime;
            return action;
        }

        /// <summary>
        /// Sorts ascending by delay. The base class then iterates from the end of the list, so the
        /// entry with the largest stored delay runs first. For a repeating entry, that stored delay
        /// is the already reset repeatingInterval.
        /// </summary>
        protected override void OnCallbackLaunch(List<SchedulerCallback> callbacks)
        {
            callbacks.Sort((left, right) =>
            {
                return left.delay.CompareTo(right.delay);
            });

            base.OnCallbackLaunch(callbacks);
        }
    }

    public class GameTimerScheduler : GameTimerScheduler<GameTimerScheduler>
    {
    }
}
