// Stand-in for DOTween (not the real library): the eases src/ names (plus OutQuad, DOTween's
// default), each computed with the standard easing formulas.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InSine,
        OutSine,
        InOutBounce,
    }

    internal static class Easing
    {
        /// <summary>Eased progress for linear progress t in [0, 1]; 0 maps to 0 and 1 to 1.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) * 0.5f : (1f + OutBounce(2f * t - 1f)) * 0.5f;
                default: return t * (2f - t); // OutQuad
            }
        }

        // Four parabolic bounces, each lower than the last, landing on 1.
        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
