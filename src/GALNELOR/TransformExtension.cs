/*
 * Transform helpers. They reset local transforms and build hierarchy paths, and they keep a
 * parent's child count equal to a target by cloning a template or destroying trailing children.
 * Others test screen visibility, find or create children, clear children, and compute points
 * offset along a yaw-rotated forward vector.
 */
using UnityEngine;

namespace GALNELOR {
    public static class TransformExtension 
    {
        /// 清空 local 相关变换
        public static void Reset(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale    = Vector3.one;
        }

        /// <summary>
        /// Walks up to the root, prepending each ancestor: for Root &gt; A &gt; B it yields
        /// "Root/A/B". A null transform gives an empty string.
        /// </summary>
        public static string SafeGetPath(Transform me)
        {
            if(me == null) return string.Empty;

            var res = me.name;
            var parent = me.parent;

            while (parent != null) {
                res = string.Format("{0}/{1}", parent.name, res);
                parent = parent.parent;
            }

            if (parent == null)
                return string.Format("{0}", res);
            return res;
        }

        /// <summary>
        /// Stops below the first ancestor carrying ConditionType and leaves that ancestor out. With
        /// Root(C) &gt; A &gt; B it yields "A/B". If no ancestor has the component the root is
        /// included and the path gets a leading slash, as in "/Root/A/B". If me carries it, only
        /// its own name is returned.
        /// </summary>
        public static string SafeGetPath<ConditionType>(Transform me) where ConditionType : Component
        {
            if(me == null) return string.Empty;
            var res = me.name;
            if (me.GetComponent<ConditionType>() != null)
                return res;

            var parent = me.parent;
            while (parent != null) {
                if (parent.GetComponent<ConditionType>() != null)
                    break;
                res = string.Format("{0}/{1}", parent.name, res);
                parent = parent.parent;
            }

            if (parent == null)
                return string.Format("/{0}", res);
            return res;
        }

        // 修剪与Template 相同数量的节点 保证模板与所有兄弟节点一致.
        public static bool RevisionSiblingTransform(Transform template, int count) 
        {
            var parent = template.parent;

            // notice. count == 0 时会丢失template, 不会再创建出来
            if (count == 0) {
                Debug.LogWarning("修正数量为0时, 请放弃本次操作, 否则模板数据将会丢失.");
                return false;
            }

            // 相等, 不需要处理
            var delta = count - parent.childCount;
            if (delta == 0)
                return true;

            // 需要添加
            if (delta > 0) {
                for (int i = 0; i < delta; i++) {
                    // Each clone starts at the template's world pose.
                    var trans = Transform.Instantiate(template, template.position, template.rotation);
                    trans.parent = parent;
                    // Parenting keeps the world transform, so local scale is copied again to match
                    // the template.
                    trans.localScale = template.localScale;
                }
            }

            // 需要删除
            else {
                // Destroys the last child on each pass. The template survives only if it is not
                // among the trailing children being removed.
                do {
                    var index = parent.childCount;

                    if (--index >= 0)
                        GameObject.DestroyImmediate(parent.GetChild(index).gameObject);

                } while (++delta < 0);
            }

            return true;
        }

        // 是否在屏幕范围之内
        public static bool IsInWindow(Transform trans, Camera cam = null)
        {
            if(trans == null)
                return false;

            if (cam == null)
                cam = Camera.main;

            if(cam == null)
                return false;

            // Viewport coordinates run 0 to 1 across the view, and z > 0 means the point is in
            // front of the camera. Edges count as outside.
            var pos = cam.WorldToViewportPoint(trans.position);
            return pos.x > 0 
                && pos.x < 1 
                && pos.y > 0 
                && pos.y < 1
                && pos.z > 0;
        }

        /// <summary>
        /// Returns an existing child found by Transform.Find, or else a new empty GameObject
        /// parented here.
        /// </summary>
        public static Transform CreateOrGetChild(Transform parent, string childName)
        {
            var res = parent.Find(childName);
            if (res != null) return res;

            var goChild = new GameObject(childName);
            goChild.transform.parent = parent;
            return goChild.transform;
        }

        /// <summary>
        /// Depth-first, pre-order search by exact name, including the node itself. Returns null
        /// when no node matches.
        /// </summary>
        public static Transform FindNode(this Transform node, string name)
        {
            if (node.name == name)
                return node;

            foreach(Transform child in node)
            {
                var ins = FindNode(child, name);
                if (ins != null && ins.name == name)
                    return ins;
            }

            return null;
        }

        public static void DestroyChildrenImmediate (this Transform tr)
        {
            if(tr != null) {
                int index = tr.childCount;

                // Runs from the last index down, so the indices still left stay valid as each
                // child is removed at once.
                while (--index >= 0) {
                    GameObject.DestroyImmediate(tr.GetChild(index).gameObject);
                }
            }
        }

        public static void DestroyChildren (this Transform tr)
        {
            if(tr != null) {
                int index = tr.childCount;
                // Destroy is deferred, so the children remain in the hierarchy until it completes.
                while (--index >= 0) {
                    GameObject.Destroy(tr.GetChild(index).gameObject);
                }
            }
        }

        #region Extension

        /// <summary>
        /// The offset is transform.forward scaled by distance and turned yaw degrees about
        /// transform.up, then added to the world position.
        /// </summary>
        public static Vector3 GetYawWorldPosition(this Transform transform, float distance, int yaw)
        {
            var res = transform.forward.GetYawOffset(distance, yaw, transform.up);
            return res + transform.position;
        }

        public static Vector3 GetYawLocalPosition(this Transform transform, float distance, int yaw)
        {
            var res = transform.forward.GetYawOffset(distance, yaw, transform.up);
            // Adds the same offset to localPosition instead of position.
            return res + transform.localPosition;
        }

        public static Vector3 GetYawLocalOffset(this Transform transform, float distance, int yaw)
        {
            return transform.forward.GetYawOffset(distance, yaw, transform.up);
        }

        public static Vector3 GetYawLocalPosition(this Transform transform, Vector3 forward, float distance, int yaw)
        {
            var res = forward.GetYawOffset(distance, yaw, transform.up);
            return res + transform.localPosition;
        }

        public static Vector3 GetYawLocalOffset(this Transform transform, Vector3 forward,  float distance, int yaw)
        {
            return forward.GetYawOffset(distance, yaw, transform.up);
        }

        public static Vector3 GetYawWorldPosition(this Transform transform, Vector3 forward, float distance, int yaw)
        {
            var res = forward.GetYawOffset(distance, yaw, transform.up);
            return res + transform.position;
        }
        #endregion
    }
}
