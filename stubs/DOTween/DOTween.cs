// Stand-in for DOTween's core (DG.Tweening: DOTween, Tween, Tweener, Ease, LoopType, RotateMode): tweens advance with the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<T>(T pNewValue);

    public enum Ease { Linear, InBack, OutBack }

    public enum LoopType { Yoyo }

    public enum RotateMode { FastBeyond360, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay;
        internal int loops = 1;
        internal Ease ease = Ease.Linear;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal bool killed;
        float _position;
        bool _delayDone;

        internal abstract void Startup();

        internal abstract void Apply(float eased);

        /// <summary>Advances by dt seconds; true once the tween is done or killed.</summary>
        internal bool Step(float dt)
        {
            if (killed) return true;
            if (target is Component c && (c == null || c.gameObject == null))
            {
                killed = true;
                return true;
            }
            if (!_delayDone)
            {
                _position += dt;
                if (_position < delay) return false;
                dt = _position - delay;
                _position = 0f;
                _delayDone = true;
                Startup();
            }
            _position += dt;
            if (loops >= 0 && _position >= duration * loops)
            {
                Finish();
                return true;
            }
            int cycle = duration > 0f ? (int)(_position / duration) : 0;
            Sample(cycle, duration > 0f ? _position / duration - cycle : 1f);
            return false;
        }

        void Sample(int cycle, float p)
        {
            // Yoyo loops (the only kind used) play every second cycle backward.
            if (loops != 1 && cycle % 2 == 1) p = 1f - p;
            Apply(Eval(ease, p));
        }

        void Finish()
        {
            Sample(Math.Max(loops, 1) - 1, 1f);
            killed = true;
            if (onComplete == null) return;
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Jumps to the end and runs OnComplete; nothing for a killed tween.</summary>
        public void Complete()
        {
            if (killed) return;
            if (!_delayDone)
            {
                _delayDone = true;
                Startup();
            }
            Finish();
        }

        static float Eval(Ease ease, float p)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack: return p * p * ((s + 1f) * p - s);
                case Ease.OutBack: p -= 1f; return p * p * ((s + 1f) * p + s) + 1f;
                default: return p;
            }
        }
    }

    /// <summary>A tween of one value: its start is read when it starts (after the delay).</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> _startup;
        Action<float> _apply;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            _startup = startup;
            DOTween.Add(this);
        }

        internal override void Startup() { _apply = _startup(); }

        internal override void Apply(float eased) { _apply(eased); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenDriver driver;

        /// <summary>Tweens a virtual value from startValue to endValue, handing each step to the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, () => p => setter(startValue + (endValue - startValue) * p));
        }

        internal static void Add(Tween t)
        {
            // A destroyed driver means the scene was reset: its tweens went with it.
            if (driver == null || driver.gameObject == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                driver = go.AddComponent<DOTweenDriver>();
            }
            tweens.Add(t);
        }

        internal static int Kill(object target)
        {
            int n = 0;
            foreach (Tween t in tweens)
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    t.killed = true;
                    n++;
                }
            }
            return n;
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
            }
        }
    }

    /// <summary>Hidden object that advances every live tween once per frame.</summary>
    internal sealed class DOTweenDriver : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
    }
}
