// Stand-in for DOTween (not the real library): the shortcut tweens src/ calls on Transform,
// SpriteRenderer and UI Image. Each tween's target is the component it runs on.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Run<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) =>
            TweenManager.Add(new ValueTweener<T>(target, getter, setter, endValue, duration, lerp));

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Run(target, () => target.position, x => target.position = x, endValue, duration, Interpolation.Lerp);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Run(target, () => target.localScale, x => target.localScale = x, endValue, duration, Interpolation.Lerp);

        /// <summary>Moves only localPosition.y; x and z stay whatever they are meanwhile.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Run(target, () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; },
                endValue, duration, Interpolation.Lerp);

        /// <summary>Turns localRotation to the euler angles endValue the shortest way (RotateMode.Fast).</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
            Run(target, () => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration, Interpolation.Slerp);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato,
                                              float randomness, bool snapping) =>
            TweenManager.Add(new ShakeTweener(target, duration, strength, vibrato, randomness));

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            Run(target, () => target.color, c => target.color = c, endValue, duration, Interpolation.Lerp);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            Run(target, () => target.color, c => target.color = c, endValue, duration, Interpolation.Lerp);

        /// <summary>Tweens only the alpha; the colour channels stay whatever they are meanwhile.</summary>
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Run(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, Interpolation.Lerp);
    }
}
