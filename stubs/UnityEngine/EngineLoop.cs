// Stand-in for Unity's player loop: one frame at a time (RunFrame), messages by name, coroutines, Invoke, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool endOfFrame;

        /// <summary>Set by Application.Quit; the host stops running frames.</summary>
        public static bool QuitRequested { get; private set; }

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Unregister(GameObject go) { objects.Remove(go); }

        internal static List<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        /// <summary>Drops every object, coroutine and timer and starts time again at zero: a new scene for a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Advances time by dt seconds (scaled by Time.timeScale) and runs one frame.</summary>
        public static void RunFrame(float dt)
        {
            Time.Advance(dt);
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    object r = Call(mb, "Start", null);
                    if (r is IEnumerator e) StartCoroutine(mb, e);
                }
            }
            // No FixedUpdate or OnGUI message is sent, and Physics2D.Step runs once per frame
            // whatever dt is. Unity differs: it runs FixedUpdate and physics on a fixed timestep,
            // so they can run zero, one or several times in a frame, and it calls OnGUI for each
            // GUI event.
            Physics2D.Step();
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null);
            }
            foreach (Invocation inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || inv.at > Time.time) continue;
                if (inv.repeat < 0f) invokes.Remove(inv);
                else inv.at += Math.Max(inv.repeat, 0.0001f);
                if (!inv.target.destroyed && inv.target.gameObject.activeInHierarchy) Call(inv.target, inv.method, null);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && !(co.waitFor is WaitForEndOfFrame) && Ready(co)) Step(co);
            }
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate", null);
            }
            endOfFrame = true;
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.waitFor is WaitForEndOfFrame) Step(co);
            }
            endOfFrame = false;
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d);
                Object.DestroyImmediate(d.Key);
            }
        }

        /// <summary>Sends a message to every active behaviour, as Unity does for OnApplicationFocus/Pause/Quit.</summary>
        public static void SendToAll(string methodName, params object[] args)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.isActiveAndEnabled) Call(mb, methodName, args.Length == 0 ? null : args);
            }
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static List<MonoBehaviour> Live()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed).ToList();
        }

        /// <summary>Calls a method by name, private ones included, as Unity's messages do; null when there is none.</summary>
        internal static object Call(object target, string name, object[] args)
        {
            int n = args == null ? 0 : args.Length;
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name, n), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == n);
                }
                if (m == null && n == 1)
                {
                    return Call(target, name, null);
                }
                methods[(type, name, n)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                if (active) Wake(mb);
                else
                {
                    StopCoroutines(mb);
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Wake(mb);
            else if (mb.awoken) Call(mb, "OnDisable", null);
        }

        internal static void ComponentDestroyed(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                invokes.RemoveAll(i => i.target == mb);
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case Coroutine other: return other.done;
                case float at: return Time.time >= at;
                case int frame: return Time.frameCount > frame;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    break;
                }
                if (co.done) break;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w) co.waitFor = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) co.waitFor = endOfFrame ? (object)Time.frameCount : y;
                else if (y is Coroutine other) co.waitFor = other;
                else co.waitFor = Time.frameCount;
                return;
            }
            co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
