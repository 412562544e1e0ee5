// Stand-in for DOTween (not the real library): Tween, Tweener and Sequence, with OnComplete,
// SetTarget and SetEase for chaining. Only what src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onComplete;
        internal bool running;   // in the manager's list (a tween appended to a sequence is not)
        internal bool completed; // OnComplete has been called

        /// <summary>A tween whose target is a destroyed Unity object is dropped silently.</summary>
        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        /// <summary>Advances by dt; returns the time left over once finished, else a negative number.</summary>
        internal abstract float Step(float dt);

        /// <summary>Jumps to the end value.</summary>
        internal abstract void GoToEnd();

        internal void Finish()
        {
            if (completed) return;
            completed = true;
            TweenCallback cb = onComplete;
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { EngineHost.ReportException(e); }
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>
    /// Moves a value from what the getter reads on the first step to endValue over duration,
    /// eased, and sets endValue exactly at the end. A zero duration ends on the first step.
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        T startValue;
        bool started;

        internal ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = Math.Max(0f, duration);
            this.lerp = lerp;
        }

        void Begin()
        {
            if (started) return;
            started = true;
            startValue = getter();
        }

        internal override float Step(float dt)
        {
            Begin();
            elapsed += dt;
            if (elapsed >= duration)
            {
                setter(endValue);
                return elapsed - duration;
            }
            setter(lerp(startValue, endValue, Easing.Evaluate(ease, elapsed / duration)));
            return -1f;
        }

        internal override void GoToEnd()
        {
            Begin();
            setter(endValue);
        }
    }

    /// <summary>
    /// Shakes a transform's local position around where it was on the first step, vibrato times a
    /// second, each shake heading back roughly opposite the last (give or take randomness degrees,
    /// in the XY plane), shrinking to nothing, and ends on the start position.
    /// </summary>
    internal sealed class ShakeTweener : Tweener
    {
        readonly Transform transform;
        readonly float strength, randomness;
        readonly int vibrato;
        Vector3[] points;

        internal ShakeTweener(Transform transform, float duration, float strength, int vibrato, float randomness)
        {
            target = this.transform = transform;
            this.duration = Math.Max(0f, duration);
            this.strength = strength;
            this.vibrato = vibrato;
            this.randomness = randomness;
        }

        void Begin()
        {
            if (points != null) return;
            Vector3 start = transform.localPosition;
            int n = Math.Max(2, (int)Math.Round(vibrato * duration));
            points = new Vector3[n + 1];
            points[0] = points[n] = start;
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < n; i++)
            {
                if (i > 1) angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                float r = strength * (1f - (float)i / n);
                double rad = angle * Math.PI / 180;
                points[i] = new Vector3(start.x + r * (float)Math.Cos(rad), start.y + r * (float)Math.Sin(rad), start.z);
            }
        }

        internal override float Step(float dt)
        {
            Begin();
            elapsed += dt;
            if (elapsed >= duration)
            {
                transform.localPosition = points[0];
                return elapsed - duration;
            }
            float p = elapsed / duration * (points.Length - 1);
            int i = (int)p;
            Vector3 v = Plugins.Options.Interpolation.Lerp(points[i], points[i + 1], p - i);
            transform.localPosition = v;
            return -1f;
        }

        internal override void GoToEnd()
        {
            Begin();
            transform.localPosition = points[0];
        }
    }

    /// <summary>Plays its appended tweens one after another, each with its own OnComplete.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        int current;

        /// <summary>Adds t at the end; t no longer runs on its own.</summary>
        public Sequence Append(Tween t)
        {
            if (t == null || t.completed) return this;
            TweenManager.Remove(t);
            children.Add(t);
            return this;
        }

        internal override float Step(float dt)
        {
            while (current < children.Count)
            {
                Tween c = children[current];
                if (!c.TargetDestroyed)
                {
                    float left = c.Step(dt);
                    if (left < 0f) return -1f;
                    dt = left;
                    current++;
                    c.Finish();
                    if (!running) return -1f; // killed by that callback
                }
                else current++;
            }
            return dt;
        }

        internal override void GoToEnd()
        {
            while (current < children.Count)
            {
                Tween c = children[current++];
                if (c.TargetDestroyed) continue;
                c.GoToEnd();
                c.Finish();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Called once, when the tween reaches its end (or is completed).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>The object that DOTween.Complete and Kill find this tween by.</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }
    }
}
