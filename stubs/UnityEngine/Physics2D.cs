// Stand-in for Unity's 2D physics: colliders keep their shape, bodies their flags; each step compares axis-aligned boxes and sends the trigger and collision messages; raycasts test the boxes. No forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 min { get { return center - size * 0.5f; } }

        public Vector3 max { get { return center + size * 0.5f; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>The world box: the collider's shape, offset and scaled by the transform, rotation ignored.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = Size();
                Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
                return new Bounds(center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
            }
        }

        internal virtual Vector2 Size() { return Vector2.zero; }

        /// <summary>The body the collider moves with: on its object or the nearest parent, as Unity attaches it.</summary>
        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size() { return size; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    public class Collision2D
    {
        public Collider2D collider;

        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        // Pairs touching after the last step, with whether the pair is a trigger one.
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        /// <summary>Every collider on the ray in the layers of the mask, nearest first; one the ray starts in is hit at distance 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.sqrMagnitude);
            Vector2 dir = len == 0f ? Vector2.zero : direction * (1f / len);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float enter = 0f, exit = distance;
                if (Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit) && Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit))
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = enter });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>
        /// One physics step, run by the frame loop before Update: each pair of boxes that touch, with a
        /// body on one side, gets OnTriggerEnter2D/Stay2D (a trigger on either side) or, with a
        /// non-kinematic body, OnCollisionEnter2D/Stay2D; a pair that stopped touching, or whose collider
        /// was disabled or destroyed, gets the Exit message.
        /// </summary>
        internal static void Step()
        {
            Collider2D[] all = Object.FindObjectsOfType<Collider2D>();
            Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.Body(), rb = b.Body();
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool body = trigger ? ra != null || rb != null : (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
                    if (!body || ra == rb || !Touch(a.bounds, b.bounds)) continue;
                    now[(a, b)] = trigger;
                }
            }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in contacts)
            {
                if (!now.ContainsKey(pair.Key)) Send(pair.Key, pair.Value, "Exit2D");
            }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in now)
            {
                Send(pair.Key, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D");
            }
            contacts = now;
        }

        static bool Touch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }

        static void Send((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            if (trigger)
            {
                pair.a.gameObject.SendMessage("OnTrigger" + phase, pair.b, SendMessageOptions.DontRequireReceiver);
                pair.b.gameObject.SendMessage("OnTrigger" + phase, pair.a, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                pair.a.gameObject.SendMessage("OnCollision" + phase, new Collision2D { collider = pair.b }, SendMessageOptions.DontRequireReceiver);
                pair.b.gameObject.SendMessage("OnCollision" + phase, new Collision2D { collider = pair.a }, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
