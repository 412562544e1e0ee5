// Stand-in for DOTween (not the real library): DG.Tweening.Core, the getter and setter delegates
// that DOTween.To takes. Only what src/ uses.
namespace DG.Tweening.Core
{
    /// <summary>Reads the value a DOTween.To tween animates.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes the value a DOTween.To tween animates.</summary>
    public delegate void DOSetter<in T>(T value);
}
