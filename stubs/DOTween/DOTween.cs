// Stand-in for DOTween (not the real library): DOTween.To for float, Vector3 and Color, Sequence,
// Complete/Kill by target and Clear, run on the engine stand-in's frame step (EngineHost.Tick).
// Only what src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast }

    public static class DOTween
    {
        // A To tween has no target until SetTarget gives it one, as in DOTween; only then do
        // DOTween.Complete(target) / Kill(target) reach it.
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            TweenManager.Add(new ValueTweener<float>(null, getter, setter, endValue, duration, Interpolation.Lerp));

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Vector3>(null, getter, setter, endValue, duration, Interpolation.Lerp));

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Color>(null, getter, setter, endValue, duration, Interpolation.Lerp));

        /// <summary>An empty sequence; Append plays tweens one after another.</summary>
        public static Sequence Sequence() => TweenManager.Add(new Sequence());

        /// <summary>
        /// Sends every running tween of target to its end value and calls its OnComplete.
        /// Returns how many were completed.
        /// </summary>
        public static int Complete(object target)
        {
            int n = 0;
            foreach (Tween t in TweenManager.Matching(target))
            {
                TweenManager.Remove(t);
                if (t.TargetDestroyed) continue;
                t.GoToEnd();
                t.Finish();
                n++;
            }
            return n;
        }

        /// <summary>
        /// Stops every running tween of target where it is, without OnComplete. Returns how many
        /// were stopped.
        /// </summary>
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in TweenManager.Matching(target)) { TweenManager.Remove(t); n++; }
            return n;
        }

        /// <summary>Stops every tween in the game, without callbacks.</summary>
        public static void Clear() => TweenManager.Clear();
    }

    /// <summary>The running top-level tweens, advanced once a frame by EngineHost.Tick.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> running = new List<Tween>();

        static TweenManager()
        {
            EngineHost.Tick += Update;
            EngineHost.Resetting += Clear;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            running.Add(t);
            t.running = true;
            return t;
        }

        internal static void Remove(Tween t)
        {
            if (!t.running) return;
            t.running = false;
            running.Remove(t);
        }

        internal static List<Tween> Matching(object target)
        {
            var list = new List<Tween>();
            if (target == null) return list;
            foreach (Tween t in running)
                if (ReferenceEquals(t.target, target)) list.Add(t);
            return list;
        }

        internal static void Clear()
        {
            foreach (Tween t in running) t.running = false;
            running.Clear();
        }

        // Works on a copy: tweens created during the tick start on the next one, and tweens
        // killed or completed by a callback are skipped.
        static void Update(float dt)
        {
            if (running.Count == 0) return;
            foreach (Tween t in running.ToArray())
            {
                if (!t.running) continue;
                if (t.TargetDestroyed) { Remove(t); continue; }
                float left;
                try { left = t.Step(dt); }
                catch (Exception e) { Remove(t); EngineHost.ReportException(e); continue; }
                if (left >= 0f && t.running)
                {
                    Remove(t);
                    t.Finish();
                }
            }
        }
    }
}
