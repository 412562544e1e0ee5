/*
 * Drives camera image effects for panic moments. On StartPanicEffectEvent it eases radial blur and
 * technicolor up, turns on glitch, and then loops forever: blend pulses toward MaxValue and then
 * MinValue, and RGB split moves toward 1 and then 0, each half cycle lasting FadeDuration.
 * StopPanicEffectEvent ends the loop and eases the effects back to zero, disabling technicolor and
 * glitch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PanicEffect : MonoBehaviour
{
    private CC_Blend blend;
    private CC_RGBSplit rgbSplit;
    private CC_RadialBlur radialBlur;
    private CC_Technicolor technicolor;
    private CC_Glitch glitch;
    public float MaxValue = 0.40f;
    public float MinValue = 0.75f;
    public float FadeDuration = 1f;
    public float PanicEndDuration = 2f;
    public float RadialBlurAmount = 0.038f;
    public float RadialBlurDuration = 0.5f;
    public float TechnicolorAmount = 0.58f;
    public float TechnicolorDuration = 0.5f;
    // Use this for initialization
    void Start()
    {
        // All five effect components must be on this object. Glitch starts disabled until a panic
        // begins.
        blend = GetComponent<CC_Blend>();
        rgbSplit = GetComponent<CC_RGBSplit>();
        radialBlur = GetComponent<CC_RadialBlur>();
        technicolor = GetComponent<CC_Technicolor>();
        glitch = GetComponent<CC_Glitch>();
        glitch.enabled = false;

        EventManager.Instance.AddListener<StartPanicEffectEvent>(StartPanicEffect);
        EventManager.Instance.AddListener<StopPanicEffectEvent>(StopPanicEffect);
    }
    void OnDestroy()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RemoveListener<StartPanicEffectEvent>(StartPanicEffect);
            EventManager.Instance.RemoveListener<StopPanicEffectEvent>(StopPanicEffect);
        }
    }
    private IEnumerator PanicEffectRoutine(){
        DOTween.To(() => radialBlur.amount, x => radialBlur.amount = x, RadialBlurAmount, RadialBlurDuration);

        DOTween.To(() => technicolor.amount, x => technicolor.amount = x, TechnicolorAmount, TechnicolorDuration);
        technicolor.enabled = true;

        glitch.enabled = true;

        while (true)
        {
            DOTween.To(() => blend.amount, x => blend.amount = x, MaxValue, FadeDuration).SetEase(Ease.InOutBounce);
            // The RGB split tween lasts 2 s, but the loop waits only FadeDuration (1 s by
            // default), so new split tweens start while earlier ones are still running.
            DOTween.To(() => rgbSplit.amount, x => rgbSplit.amount = x, 1, 2).SetEase(Ease.InOutBounce);

            yield return new WaitForSeconds(FadeDuration);

            DOTween.To(() => blend.amount, x => blend.amount = x, MinValue, FadeDuration).SetEase(Ease.InOutBounce);
            DOTween.To(() => rgbSplit.amount, x => rgbSplit.amount = x, 0, 2).SetEase(Ease.InOutBounce);

            yield return new WaitForSeconds(FadeDuration);
        }
    }
    private void StartPanicEffect(StartPanicEffectEvent e){
        // Each start event launches another loop, and StopAllCoroutines in StopPanicEffect ends
        // all of them.
        StartCoroutine(PanicEffectRoutine());
    }

    private void StopPanicEffect(StopPanicEffectEvent e){
        // Stops the pulsing loop. Tweens it already started are not killed and keep running
        // alongside the fades below.
        StopAllCoroutines();

        DOTween.To(() => blend.amount, x => blend.amount = x, 0, PanicEndDuration);

        DOTween.To(() => radialBlur.amount, x => radialBlur.amount = x, 0, .3f);

        DOTween.To(() => technicolor.amount, x => technicolor.amount = x, 0, TechnicolorDuration);
        technicolor.enabled = false;

        glitch.enabled = false;
    }
}
