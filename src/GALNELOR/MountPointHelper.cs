/*
 * Attaches child to the node named mountName under parent, keeping its rotation, cancelling the
 * parent's scale and placing it at position with x multiplied by the parent's x scale. Without
 * that node the child is unparented and moved to the parent's world position. A negative parent x
 * turns it 180 degrees.
 */
using UnityEngine;

namespace GALNELOR
{
    public class MountPointHelper
    {
        public static void MountModelToPoint(Transform parent, Transform child, string mountName, Vector3 position)
        {
            var mp = parent.FindNode(mountName);
            var quaternion = child.localRotation;
            var scale = child.localScale;
            child.SetParent(mp);
            if (mp)
            {
                child.localRotation = quaternion;
                child.localScale = new Vector3(1 / parent.localScale.x, 1 / parent.localScale.y, 1 / parent.localScale.z);
                child.localPosition = new Vector3(position.x * parent.localScale.x, position.y, position.z);
            }
            else
            {
                child.position = parent.position;
            }
            if (parent.localScale.x < 0)
            {
                child.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
    }
}
