// Stand-in for DOTween's ShortcutExtensions (Transform tweens, DOKill) and TweenSettingsExtensions (SetDelay, SetEase, SetLoops, SetUpdate, OnComplete).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

        static Tweener To(Transform t, float duration, Func<Action<float>> startup) { return new Tweener(t, duration, startup); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => { Vector3 s = t.position; return p => t.position = Lerp(s, endValue, p); });
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () =>
            {
                float s = t.localPosition.x;
                return p => { Vector3 v = t.localPosition; v.x = Lerp(s, endValue, p); t.localPosition = v; };
            });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () =>
            {
                float s = t.localPosition.y;
                return p => { Vector3 v = t.localPosition; v.y = Lerp(s, endValue, p); t.localPosition = v; };
            });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => { Vector3 s = t.localScale; return p => t.localScale = Lerp(s, endValue, p); });
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () =>
            {
                float s = t.localScale.x;
                return p => { Vector3 v = t.localScale; v.x = Lerp(s, endValue, p); t.localScale = v; };
            });
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () =>
            {
                float s = t.localScale.y;
                return p => { Vector3 v = t.localScale; v.y = Lerp(s, endValue, p); t.localScale = v; };
            });
        }

        /// <summary>FastBeyond360 turns the Euler angles to endValue the long way if need be; LocalAxisAdd turns by endValue about the object's own axes.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            return To(t, duration, () =>
            {
                Quaternion start = t.rotation;
                Vector3 euler = start.eulerAngles;
                if (mode == RotateMode.LocalAxisAdd) return p => t.rotation = start * Quaternion.Euler(endValue * p);
                // Every mode but LocalAxisAdd lerps the Euler angles straight to endValue, unlike
                // DOTween, where Fast turns the short way and WorldAxisAdd adds endValue about the
                // world axes.
                return p => t.rotation = Quaternion.Euler(Lerp(euler, endValue, p));
            });
        }

        /// <summary>Kills the tweens started on this object, without completing them.</summary>
        public static int DOKill(this Component target) { return DOTween.Kill(target); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>loops: number of cycles, -1 for endless.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // loopType is ignored in this stub, unlike DOTween, which uses it to restart each
            // cycle, play back and forth, or keep adding to the end value.
            t.loops = loops;
            return t;
        }

        /// <summary>true: runs on real time, so it plays while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
