/*
 * Spins the child transforms of the affected object while the event runs. Firing caches the direct
 * children, and each processed frame turns every cached child by rotateSpeed times the frame's
 * delta time. The turn is either about rotationAxis in place or around the world point target.
 */
using System;
using UnityEngine;
using WellFired;

namespace GALNELOR
{
    /// <summary>
    /// Event that allows to rotate a specific game object
    /// Use AffectedObject to specify the rotated game object
    /// </summary>
    [USequencerFriendlyName("Rotate Object")]
    [USequencerEvent("GxSequencerEvents/Rotate Object")]
    public class USRotationEvent : USSequencerEventBase
    {
        /// <summary>
        /// World point that children orbit when axisRotate is false; it is ignored otherwise.
        /// </summary>
        public Vector3 target;
        /// <summary>
        /// Degrees per second, scaled by the frame delta: 90 with a 0.5 s delta turns 45 degrees;
        /// zero skips all rotation.
        /// </summary>
        public float rotateSpeed;
        public Vector3 rotationAxis = Vector3.up;
        public bool axisRotate = true;
        /// <summary>
        /// Stays null until the event fires, and also when the affected object has no children.
        /// </summary>
        Transform[] rotateObjects;
        Quaternion startOrientation = Quaternion.identity;


        public override void OnFireEvent()
        {
            // Only direct children are rotated, not the affected object itself.
            rotateObjects = GetAffectedChildren();
        }

        void SetStartOrientation()
        {
            if (rotateObjects != null)
            {
                for (int i = 0; i < rotateObjects.Length; ++i)
                {
                    rotateObjects[i].transform.rotation = startOrientation;
                }
            }
        }

        public override void ProcessEvent(float deltaTime)
        {
            if (rotateObjects == null)
                SetStartOrientation();

            if (rotateObjects != null && rotateSpeed != 0.0f)
            {
                for(int i = 0; i < rotateObjects.Length; ++i)
                {
                    // Rotate uses the child's local axes, while RotateAround pivots about target
                    // with rotationAxis taken in world space.
                    if (!axisRotate)
                    {
                        rotateObjects[i].transform.RotateAround(this.target, rotationAxis, rotateSpeed * deltaTime);
                    }
                    else
                    {
                        rotateObjects[i].transform.Rotate(rotationAxis, rotateSpeed * deltaTime);
                    }
                }   
            }
        }
    }
}
