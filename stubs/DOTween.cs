// Stand-in for DOTween: tweens that interpolate frame by frame from the value at their start,
// and sequences that run their steps in order and fire their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        private float elapsed;
        private bool started;

        /// <summary>
        /// Play does nothing here and returns the tween. In DOTween, Play resumes a paused tween,
        /// but stub tweens run from creation and never pause.
        /// </summary>
        public Tween Play()
        {
            return this;
        }

        /// <summary>Moves to that time since the tween's start; true once it has ended.</summary>
        internal bool Goto(float time)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            Apply(duration <= 0 ? 1f : Math.Min(1f, time / duration));
            return time >= duration;
        }

        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            return Goto(elapsed);
        }

        protected virtual void Begin()
        {
        }

        protected abstract void Apply(float progress);
    }

    public class Tweener : Tween
    {
        private readonly Action begin;
        private readonly Action<float> apply;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        protected override void Begin()
        {
            begin();
        }

        protected override void Apply(float progress)
        {
            apply(Eased(progress));
        }

        private float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return t * (2 - t);
            }
        }
    }

    public class Sequence : Tween
    {
        private class Step
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private readonly List<Step> steps = new List<Step>();
        private float lastStart;

        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Join(tween);
        }

        public Sequence Join(Tween tween)
        {
            DOTween.active.Remove(tween);
            steps.Add(new Step { at = lastStart, tween = tween });
            duration = Math.Max(duration, lastStart + tween.duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add(new Step { at = duration, callback = callback });
            return this;
        }

        /// <summary>
        /// A sequence's own ease is ignored here, because progress maps linearly to time. DOTween
        /// applies SetEase on a Sequence to its whole timeline.
        /// </summary>
        protected override void Apply(float progress)
        {
            float time = progress * duration;
            foreach (Step step in steps)
            {
                if (step.done || time < step.at - 1e-6f) continue;
                if (step.callback != null)
                {
                    step.done = true;
                    step.callback();
                }
                else
                {
                    step.done = step.tween.Goto(progress >= 1f ? step.tween.duration : time - step.at);
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in active.ToArray())
                if (tween.Advance(deltaTime)) active.Remove(tween);
        }

        internal static void Clear()
        {
            active.Clear();
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>
        /// snapping is ignored here and in the other move methods. In DOTween, true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(duration, () => from = target.localPosition.x,
                t => target.localPosition = new Vector3(from + (endValue - from) * t, target.localPosition.y, target.localPosition.z)));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(duration, () => from = target.localPosition.y,
                t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z)));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(new Tweener(duration, () => from = target.localScale, t => target.localScale = from + (endValue - from) * t));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTween.Add(new Tweener(duration, () => from = target.anchoredPosition.x,
                t => target.anchoredPosition = new Vector2(from + (endValue - from) * t, target.anchoredPosition.y)));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.Add(new Tweener(duration, () => from = target.color, t => target.color = Color.LerpUnclamped(from, endValue, t)));
        }
    }
}
