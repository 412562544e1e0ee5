// Stand-in for DOTween (not the real library): DG.Tweening.Plugins.Options, here the per-type
// interpolation the tweens apply (float, Vector3, Color, rotation). src/ only imports the namespace.
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    /// <summary>How each tweened type moves from its start to its end value at eased time t.</summary>
    public static class Interpolation
    {
        public static float Lerp(float from, float to, float t) => from + (to - from) * t;

        public static Vector3 Lerp(Vector3 from, Vector3 to, float t) =>
            new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);

        public static Color Lerp(Color from, Color to, float t) =>
            new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                      from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);

        /// <summary>RotateMode.Fast: the shortest way round (spherical interpolation).</summary>
        public static Quaternion Slerp(Quaternion from, Quaternion to, float t) => Quaternion.SlerpUnclamped(from, to, t);
    }
}
