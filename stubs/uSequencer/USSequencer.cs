// Stand-in for uSequencer's player (WellFired.USSequencer, USEventBase): plays on the frame loop, fires the events under it at their times; nothing is drawn.
using System;
using UnityEngine;

namespace WellFired
{
    /// <summary>
    /// A sequence: the USEventBase components under its object, played over Duration seconds.
    /// Reaching the end calls PlaybackFinished; Stop rewinds to 0 without calling it.
    /// </summary>
    public class USSequencer : MonoBehaviour
    {
        public delegate void PlaybackDelegate(USSequencer sequencer);

        /// <summary>A field, not an event: callers invoke it to finish a sequence by hand.</summary>
        public PlaybackDelegate PlaybackFinished = delegate { };

        [SerializeField]
        float duration = 0f;

        float runningTime;
        bool isPlaying;

        /// <summary>Starts, or goes on after Pause, from the current time.</summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        /// <summary>Stops the events still running and rewinds to 0.</summary>
        public void Stop()
        {
            foreach (USEventBase e in GetComponentsInChildren<USEventBase>())
            {
                if (e.fired && !e.ended)
                {
                    e.StopEvent();
                }
                e.fired = e.ended = false;
            }
            isPlaying = false;
            runningTime = 0f;
        }

        /// <summary>
        /// Moves the time, undoing the events fired after it; playing or stopped, the sequence
        /// stays so. Events up to the new time fire on the next update.
        /// </summary>
        public void SkipTimelineTo(float time)
        {
            foreach (USEventBase e in GetComponentsInChildren<USEventBase>())
            {
                if (e.fired && time < e.FireTime)
                {
                    e.fired = e.ended = false;
                    e.UndoEvent();
                }
            }
            runningTime = Math.Min(time, duration);
        }

        /// <summary>
        /// Advances the time by deltaTime and runs the events: FireEvent at FireTime, then
        /// ProcessEvent with the time since FireTime until Duration, then EndEvent. An event
        /// with no duration only fires.
        /// </summary>
        public void UpdateSequencer(float deltaTime)
        {
            bool playing = isPlaying;
            runningTime = Math.Min(runningTime + deltaTime, duration);
            foreach (USEventBase e in GetComponentsInChildren<USEventBase>())
            {
                // An event that stopped or paused this sequence ends the pass.
                if (playing && !isPlaying)
                {
                    return;
                }
                e.Run(runningTime);
            }
            if (isPlaying && runningTime >= duration)
            {
                isPlaying = false;
                if (PlaybackFinished != null)
                {
                    PlaybackFinished(this);
                }
            }
        }

        void Update()
        {
            if (isPlaying)
            {
                UpdateSequencer(Time.deltaTime);
            }
        }
    }

    /// <summary>An event of a sequence, on an object under the sequence's object.</summary>
    public abstract class USEventBase : MonoBehaviour
    {
        [SerializeField]
        float firetime = 0f;

        /// <summary>-1: the event only fires.</summary>
        [SerializeField]
        float duration = -1f;

        [SerializeField]
        GameObject affectedObject = null;

        internal bool fired, ended;

        public float FireTime { get { return firetime; } }

        public float Duration { get { return duration; } }

        public GameObject AffectedObject { get { return affectedObject; } }

        /// <summary>The sequence this event is under.</summary>
        public USSequencer Sequence
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    USSequencer s = t.GetComponent<USSequencer>();
                    if (s != null)
                    {
                        return s;
                    }
                }
                return null;
            }
        }

        public abstract void FireEvent();

        public abstract void ProcessEvent(float runningTime);

        public virtual void EndEvent() { }

        public virtual void StopEvent() { }

        public virtual void UndoEvent() { }

        internal void Run(float time)
        {
            if (time < firetime)
            {
                return;
            }
            if (!fired)
            {
                fired = true;
                FireEvent();
            }
            // Firing may have stopped the sequence, which rewinds this event.
            if (!fired)
            {
                return;
            }
            if (ended)
            {
                return;
            }
            if (duration <= 0f)
            {
                ended = true;
                return;
            }
            float t = Math.Min(time - firetime, duration);
            ProcessEvent(t);
            if (t >= duration)
            {
                ended = true;
                EndEvent();
            }
        }
    }
}
