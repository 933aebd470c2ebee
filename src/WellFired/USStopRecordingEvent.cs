using UnityEngine;

namespace WellFired
{
    [USequencerEventHideDuration]
    [USequencerEvent("Recording/Stop Recording")]
    [USequencerFriendlyName("Stop Recording")]
    public class USStopRecordingEvent : USEventBase
    {
        /// <summary>
        /// Ends the recording begun by a start event; outside play mode it only logs.
        /// </summary>
        public override void FireEvent()
        {
            if (Application.isPlaying == false)
            {
                Debug.Log("Recording events only work when in play mode");
                return;
            }
            USRuntimeUtility.StopRecordingSequence();
        }

        public override void ProcessEvent(float deltaTime)
        {
        }
    }
}
