// Stand-in for Unity's Animation, Animator, AnimationCurve (with its Keyframe) and AssetBundle: they hold their state; nothing is animated or streamed.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps animation, animator, curve and asset-bundle state in memory without playing anything;
    /// clip states appear on first lookup, animator calls are ignored and bundles hold no assets.
    /// </summary>
    public enum WrapMode { Loop = 2 }

    public class AnimationState
    {
        public float normalizedTime;
        public float length = 1f;
        public WrapMode wrapMode;
    }

    /// <summary>Clips are known by name; each lasts a second unless its state says otherwise.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                // Unity gives null for a clip it lacks; this stub makes a state for any name.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool Play(string animation)
        {
            this[animation].normalizedTime = 0f;
            // Always true here, even for an unknown clip, where Unity returns false.
            return true;
        }

        public void Sample() { }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4 }

    [System.Serializable]
    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    public class Animator : Behaviour
    {
        /// <summary>The controller's parameters; a view or the code declares them.</summary>
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];

        /// <summary>No controller is loaded and no state plays.</summary>
        public RuntimeAnimatorController runtimeAnimatorController { get { return null; } }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        public void SetBool(string name, bool value) { }

        public void SetFloat(string name, float value) { }

        public void SetInteger(string name, int value) { }
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public bool IsName(string name) { return false; }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between keys; before the first and after the last key it holds their values.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public int length { get { return keys.Length; } }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public bool Contains(string name) { return assets.ContainsKey(name); }

        public Object LoadAsset(string name) { return Contains(name) ? assets[name] : null; }

        public Object LoadAsset(string name, System.Type type) { Object o = LoadAsset(name); return type.IsInstanceOfType(o) ? o : null; }

        public void Unload(bool unloadAllLoadedObjects) { assets.Clear(); }
    }
}
