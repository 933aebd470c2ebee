using UnityEngine;

namespace WellFired
{
    [USequencerEvent("Recording/Start Recording")]
    [USequencerEventHideDuration]
    [USequencerFriendlyName("Start Recording")]
    public class USStartRecordingEvent : USEventBase
    {
        /// <summary>
        /// Starts capturing the event's own Sequence using the recording preferences; it only logs
        /// outside play mode.
        /// </summary>
        public override void FireEvent()
        {
            if (Application.isPlaying == false)
            {
                Debug.Log("Recording events only work when in play mode");
                return;
            }

            // Capture path, frame rate and upscale amount all come from the global recording
            // settings, not the event.
            USRuntimeUtility.StartRecordingSequence(Sequence,
                USRecordRuntimePreferences.CapturePath,
                USRecord.GetFramerate(),
                USRecord.GetUpscaleAmount());
        }

        public override void ProcessEvent(float deltaTime)
        {
        }
    }
}
