// Stand-in for the DOTween plug-in (namespace DG.Tweening): a tween sets its value over its duration in the
// frame loop, reaches its end value, then calls its OnUpdate and OnComplete callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack, InOutBack }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool autoKill = true;
        internal bool killed;
        internal bool paused;
        internal Action<float> apply;
        internal Action onUpdate;
        internal Action onComplete;
        internal object target;
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static Runner s_Runner;

        sealed class Runner : MonoBehaviour
        {
            void Update() { Step(Time.deltaTime); }
        }

        internal static Tweener Start(object target, float duration, Action<float> apply)
        {
            if (s_Runner == null) s_Runner = new GameObject("[DOTween]").AddComponent<Runner>();
            var t = new Tweener { duration = duration, apply = apply, target = target };
            s_Tweens.Add(t);
            return t;
        }

        static void Step(float dt)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.killed) { s_Tweens.Remove(t); continue; }
                if (t.paused) continue;
                t.elapsed += dt;
                float f = t.duration > 0f ? Mathf.Clamp01(t.elapsed / t.duration) : 1f;
                t.apply(f);
                if (t.onUpdate != null) t.onUpdate();
                if (f >= 1f)
                {
                    s_Tweens.Remove(t);
                    t.killed = true;
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }

        internal static void Pause(object target)
        {
            foreach (Tween t in s_Tweens) if (Equals(t.target, target)) t.paused = true;
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = getter();
            return Start(setter, duration, f => setter(Mathf.RoundToInt(Mathf.LerpUnclamped(start, endValue, f))));
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here, whereas DOTween rounds the values to whole numbers when it is
        /// set.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = t.localPosition;
            return DOTween.Start(t, duration, f => t.localPosition = Vector3.LerpUnclamped(start, endValue, f));
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            float start = t.localPosition.x;
            return DOTween.Start(t, duration, f => { Vector3 p = t.localPosition; p.x = Mathf.LerpUnclamped(start, endValue, f); t.localPosition = p; });
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.localScale;
            return DOTween.Start(t, duration, f => t.localScale = Vector3.LerpUnclamped(start, endValue, f));
        }

        /// <summary>
        /// The rotate mode is ignored and the Euler angles are lerped directly, whereas DOTween in
        /// Fast mode takes the shortest way round.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = t.localEulerAngles;
            return DOTween.Start(t, duration, f => t.localEulerAngles = Vector3.LerpUnclamped(start, endValue, f));
        }

        public static void DOPause(this Transform t) { DOTween.Pause(t); }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored here, so every tween runs linearly; DOTween applies the chosen ease.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetAutoKill<T>(this T t) where T : Tween { t.autoKill = true; return t; }
        /// <summary>
        /// autoKill is stored, but Step removes every finished tween anyway, unlike DOTween, which
        /// keeps a finished tween alive when autoKill is off.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, Action action) where T : Tween { t.onUpdate = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with <paramref name="complete"/> it first reaches its end value.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            t.killed = true;
            if (complete)
            {
                t.apply(1f);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }
}
