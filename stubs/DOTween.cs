// A small working replacement of DOTween (DG.Tweening): tweens advanced by the stand-in's frame loop that
// take their start value when they start, reach the end value after their duration (eased where asked), and
// sequences that run appended tweens one after another and joined ones together.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        internal float duration, delay, elapsed;
        /// <summary>
        /// Every tween here starts with Ease.Linear (the enum's first member) unless SetEase is
        /// called, unlike DOTween, whose default ease is OutQuad, so an unset tween moves linearly
        /// in this stub.
        /// </summary>
        internal Ease ease;
        internal UnityEngine.Object target;
        internal Func<Action<float>> begin;
        internal TweenCallback onComplete;
        internal bool killed, complete;
        private Action<float> apply;

        /// <summary>
        /// The complete argument is ignored: the tween is only marked killed, so it stays where it
        /// is and its OnComplete callback never runs. In DOTween, Kill(true) first jumps the tween
        /// to its end and fires its completion callbacks.
        /// </summary>
        public void Kill(bool complete = false) { killed = true; }

        /// <summary>
        /// Moves the tween to the given time since it was placed; true once it has reached its end.
        /// </summary>
        internal bool Goto(float time)
        {
            if (killed) return true;
            if (complete) return true;
            if (time < delay) return false;
            if (apply == null) apply = begin();
            float local = time - delay;
            if (!Run(local)) return false;
            complete = true;
            onComplete?.Invoke();
            return true;
        }

        protected virtual bool Run(float time)
        {
            float p = duration <= 0 ? 1 : Math.Min(1, time / duration);
            apply(ease == Ease.OutQuad ? 1 - (1 - p) * (1 - p) : p);
            return p >= 1;
        }

        internal virtual float Length { get { return delay + duration; } }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        private float lastStart, end;

        public Sequence() { begin = () => t => { }; }

        public Sequence Append(Tween t) { return Place(end, t); }
        public Sequence Join(Tween t) { return Place(lastStart, t); }

        private Sequence Place(float at, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add((at, t));
            lastStart = at;
            end = Math.Max(end, at + t.Length);
            return this;
        }

        protected override bool Run(float time)
        {
            bool done = true;
            foreach (var (at, tween) in items) done &= tween.Goto(time - at);
            return done && time >= end;
        }

        internal override float Length { get { return delay + end; } }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            active.Add(s);
            return s;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (var t in active.ToList())
            {
                if (t.target is not null && !t.target) t.killed = true;
                t.elapsed += dt;
                if (t.Goto(t.elapsed)) active.Remove(t);
            }
        }

        internal static Tween Make(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return Add(new Tween { target = target, duration = duration, begin = begin });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOVirtual
    {
        public static Tween Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate)
        {
            return DOTween.Make(null, duration, () => p => onVirtualUpdate((int)Math.Round(from + (to - from) * p)));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                float from = target.color.a;
                return p => { var c = target.color; c.a = from + (endValue - from) * p; target.color = c; };
            });
        }

        public static Tween DOFade(this TMP_Text target, float endValue, float duration) { return DOFade((Graphic)target, endValue, duration); }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                var from = target.color;
                return p => target.color = Color.Lerp(from, endValue, p);
            });
        }

        public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Make(target, duration, () =>
            {
                float from = target.anchoredPosition.y;
                return p => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (endValue - from) * p);
            });
        }
    }
}
