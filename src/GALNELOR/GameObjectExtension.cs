/*
 * GameObject helpers. One adds a component only when it is absent. Others walk a hierarchy
 * depth-first, finding tagged nodes and setting a layer on a whole subtree.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GALNELOR {
    public static class GameObjectExtension 
    {
        public static T CreateOrGetComponent<T>(this GameObject owner) where T : Component
        {
            T component = owner.GetComponent<T>();
            if(component != null) return component;
            return owner.AddComponent<T>();
        }

        /// <summary>
        /// onAwake runs only for a freshly added component, never for one that already existed.
        /// </summary>
        public static T CreateOrGetComponent<T>(this GameObject owner, System.Action<T> onAwake) where T : Component
        {
            T component = owner.GetComponent<T>();
            if(component != null) return component;
            component = owner.AddComponent<T>();
            if(onAwake != null)
                onAwake(component);
            return component;
        }

        /// <summary>
        /// Depth-first, pre-order: the node itself is tested before its children, and the first
        /// match in child order wins. Returns null when nothing in the subtree carries the tag.
        /// </summary>
        public static GameObject FindNodeWithTag(this GameObject node, string tag)
        {
            if (node.CompareTag(tag))
                return node;

            Transform tran = node.transform;
            foreach(Transform tf in tran)
            {
                GameObject go = FindNodeWithTag(tf.gameObject, tag);
                if (go != null && go.CompareTag(tag))
                    return go;
            }

            return null;
        }

        /// <summary>
        /// Collects in pre-order, with each parent ahead of its descendants. An empty list means no
        /// match.
        /// </summary>
        public static List<GameObject> FindNodesWithTag(this GameObject node, string tag)
        {
            List<GameObject> res = new List<GameObject>();
            if (node.CompareTag(tag))
                res.Add(node);

            Transform tran = node.transform;
            foreach (Transform tf in tran)
            {
                res.AddRange(FindNodesWithTag(tf.gameObject, tag));
            }

            return res;
        }

        /// <summary>
        /// Recurses into every descendant, not just direct children.
        /// </summary>
        public static void SetLayer(this GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform t in go.transform)
            {
                SetLayer(t.gameObject, layer);
            }
        }
    }
}
