// Stand-in for DOTween (DG.Tweening): tweens advanced each frame by the Engine, by scaled time or
// unscaled where asked, ending on the exact end value before OnComplete. Eases are computed simply.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<T>(T value);

    public enum Ease { Linear, OutQuad, OutBack, InBack, InOutBack, OutExpo, InExpo, OutElastic, OutCubic, OutCirc, InCirc }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal bool ignoreTimeScale, killed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Set(float t) { apply?.Invoke(t >= 1 ? 1 : DOTween.Evaluate(ease, t)); }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<Tween> _parts = new List<Tween>();

        public Sequence()
        {
            ease = Ease.Linear;
            apply = t =>
            {
                float time = t * duration, start = 0;
                foreach (var p in _parts)
                {
                    if (time >= start) p.Set(p.duration <= 0 ? 1 : Math.Min(1, (time - start) / p.duration));
                    start += p.duration;
                }
            };
        }

        /// <summary>
        /// An appended tween is driven only through Set by the sequence, so its own OnComplete and
        /// loops never run here. In DOTween, a nested tween's callbacks still fire.
        /// </summary>
        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            _parts.Add(t);
            target = target ?? t.target;
            duration += t.duration;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static Tweener To(object target, float duration, Action<float> apply)
        {
            return Add(new Tweener { target = target, duration = duration, apply = apply });
        }

        internal static void update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToList())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                    continue;
                }
                t.elapsed += t.ignoreTimeScale ? unscaledDeltaTime : deltaTime;
                if (t.elapsed < t.duration)
                {
                    t.Set(t.elapsed / t.duration);
                    continue;
                }
                t.Set(1);
                if (t.loops < 0 || --t.loops > 0)
                {
                    t.elapsed = t.duration > 0 ? t.elapsed - t.duration : 0;
                    continue;
                }
                t.killed = true;
                if (t.onComplete != null) Engine.Call(() => t.onComplete());
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void killAll() { tweens.Clear(); }

        /// <summary>
        /// The complete argument is ignored here, so matching tweens stop where they are. DOTween
        /// with complete true first jumps them to their end values and fires their OnComplete.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var list = tweens.Where(t => Equals(t.target, targetOrId)).ToList();
            list.ForEach(t => t.killed = true);
            return list.Count;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static float Lerp(float from, float to, float t) { return t >= 1 ? to : from + (to - from) * t; }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, t * 2) / 2 : 0.5f + Evaluate(Ease.OutBack, t * 2 - 1) / 2;
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.OutCirc: t -= 1; return (float)Math.Sqrt(1 - t * t);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                default: return t * (2 - t);
            }
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.To(null, duration, t => onVirtualUpdate(DOTween.Lerp(from, to, t)));
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, onComplete = callback, ignoreTimeScale = ignoreTimeScale });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// The complete argument is ignored here, unlike DOTween, which finishes the tween first
        /// when it is true.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return DOTween.To(target, duration, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.position;
            return DOTween.To(target, duration, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localPosition;
            return DOTween.To(target, duration, t => target.localPosition = Vector3.Lerp(from, endValue, t));
        }

        /// <summary>
        /// Fast and FastBeyond360 both lerp the local Euler angles straight here, so going from 350
        /// to 10 turns 340 degrees backwards. DOTween's Fast takes the shortest way, which is 20
        /// degrees.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var from = target.localEulerAngles;
            var to = mode == RotateMode.WorldAxisAdd ? from + endValue : endValue;
            return DOTween.To(target, duration, t => target.localEulerAngles = Vector3.Lerp(from, to, t));
        }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var from = target.color.a;
            return DOTween.To(target, duration, t => target.color = new Color(target.color.r, target.color.g, target.color.b, DOTween.Lerp(from, endValue, t)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var from = target.alpha;
            return DOTween.To(target, duration, t => target.alpha = DOTween.Lerp(from, endValue, t));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            var from = target.color.a;
            return DOTween.To(target, duration, t => target.color = new Color(target.color.r, target.color.g, target.color.b, DOTween.Lerp(from, endValue, t)));
        }
    }
}
