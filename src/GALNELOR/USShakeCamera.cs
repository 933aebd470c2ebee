using UnityEngine;
using WellFired;

namespace GALNELOR
{
    /// <summary>
    /// Event that allows shaking camera
    /// This event has custom inspector
    /// </summary>
    [USequencerFriendlyName("Shake Camera")]
    [USequencerEvent("GxSequencerEvents/Shake Camera")]
    public class USShakeCamera : USSequencerEventBase
    {
        public float strength = 3f; // how strong the shake is (center to the edge of the shake)
        public int vibrato = 10; // how many times to shake
        public float randomness = 90f;   // if 0 shake is a straight line, if 180 it shakes radially

        /// <summary>
        /// A zero or negative Duration does nothing, because the shake length is taken from the
        /// event's Duration.
        /// </summary>
        public override void OnFireEvent()
        {
            if (Duration <= 0f)
            {
                return;
            }

            CameraController camControl = GameDataManager.Instance().CameraControl;
            if (camControl != null)
                camControl.Shake(Duration, strength, vibrato, randomness);
        }

        /// <summary>
        /// Stopping here cuts the shake short when the event ends or is stopped early. The call is
        /// made even if OnFireEvent returned early.
        /// </summary>
        public override void EndEvent()
        {
            CameraController camControl = GameDataManager.Instance().CameraControl;
            if (camControl != null)
                camControl.StopShake();
        }
    }
}
