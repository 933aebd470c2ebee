/*
 * Conversions between Vector2, Vector3 and Vector4 and their components or arrays, plus a yaw
 * offset that scales a direction and rotates it about an axis.
 */
using UnityEngine;

namespace GALNELOR
{
    public static class VectorExtensions
    {
        /// <summary>
        /// Drops y: (1,2,3) gives (1,3).
        /// </summary>
        public static Vector2 XZ(this Vector3 vec3)
        {
            return new Vector2(vec3.x, vec3.z);
        }

        public static Vector2 XY(this Vector3 vec3)
        {
            return new Vector2(vec3.x, vec3.y);
        }

        public static Vector3 XXX(this Vector3 vec3)
        {
            return new Vector3(vec3.x, vec3.x, vec3.x);
        }

        /// <summary>
        /// Inverse of the Vector3 XZ: y goes into z and the height becomes 0, so (1,3) gives
        /// (1,0,3).
        /// </summary>
        public static Vector3 XZ(this Vector2 vec2)
        {
            return new Vector3(vec2.x, 0, vec2.y);
        }

        public static Vector3 XY(this Vector2 vec2)
        {
            // z is 0.
            return new Vector3(vec2.x, vec2.y);
        }

        public static float[] ToFloatArray(this Vector2 vec)
        {
            return new float[] {
                vec.x, vec.y
            };
        }

        public static float[] ToFloatArray(this Vector3 vec)
        {
            return new float[] {
                vec.x, vec.y, vec.z
            };
        }

        public static float[] ToFloatArray(this Vector4 vec)
        {
            return new float[] {
                vec.x, vec.y, vec.z, vec.w
            };
        }

        public static int[] ToIntArray(this Vector2 vec)
        {
            // Casts truncate toward zero: (1.9, -1.7) gives {1, -1}.
            return new int[] {
                (int)vec.x, (int)vec.y
            };
        }

        public static int[] ToIntArray(this Vector3 vec)
        {
            return new int[] {
                (int)vec.x, (int)vec.y, (int)vec.z
            };
        }

        public static int[] ToIntArray(this Vector4 vec)
        {
            return new int[] {
                (int)vec.x, (int)vec.y, (int)vec.z, (int)vec.w
            };
        }

        /// <summary>
        /// Returns the float array typed as System.Array.
        /// </summary>
        public static System.Array ToArray(this Vector2 vec)
        {
            return vec.ToFloatArray();
        }

        public static System.Array ToArray(this Vector3 vec)
        {
            return vec.ToFloatArray();
        }

        public static System.Array ToArray(this Vector4 vec)
        {
            return vec.ToFloatArray();
        }


        /// <summary>
        /// Scales first, then rotates yaw degrees about yawUpAxis, and a yaw of 0 skips the
        /// rotation. Forward (0,0,1) with distance 2, yaw 90 and up (0,1,0) gives (2,0,0).
        /// </summary>
        public static Vector3 GetYawOffset(this Vector3 vec, float distance, int yaw, Vector3 yawUpAxis)
        {
            var res = vec * distance;
            if (yaw != 0)
                res = Quaternion.AngleAxis(yaw, yawUpAxis) * res;
            return res;
        }
    }
}
