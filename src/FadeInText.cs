/*
 * Shows a TextMesh message by fading its alpha in over EnterDuration, holding it for
 * ActiveDuration, and fading it out over ExitDuration. Tweens carry this component as their
 * target, so each StartPopUp first completes any fade still running before it sets the new text.
 * The hold and fade-out stage is a coroutine that starts when the fade-in tween completes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class FadeInText : MonoBehaviour
{
    private Transform _Transform;
    private Quaternion _StartRotation;
    private Vector3 _StartPosition;
    private TextMesh _TextUI;

    public bool Moving = true;
    public float StartingYOffset = -0.5f;
    public float EnterDuration = 0.5f;
    public float ActiveDuration = 2.0f;
    public float ExitDuration = 0.5f;

    void Awake()
    {
        _Transform = transform;
        _StartPosition = _Transform.localPosition;
        _StartRotation = _Transform.rotation;
        _TextUI = GetComponent<TextMesh>();
    }

    public void StartPopUp(string text)
    {
        DOTween.Complete(this);

        _TextUI.text = text;
        // Semicolons in the input become line breaks, so multi-line text can be passed as one
        // string.
        _TextUI.text = _TextUI.text.Replace(";", "\n");
        _TextUI.color = new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0);
        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 1), EnterDuration).SetTarget(this).OnComplete(OnPopUpCompleted);
    }

    void OnPopUpCompleted()
    {
        StopAllCoroutines();
        StartCoroutine(EndPopUp());
    }

    IEnumerator EndPopUp()
    {
        yield return new WaitForSeconds(ActiveDuration);

        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0), ExitDuration).SetTarget(this).OnComplete(EndPopUpCompleted);
    }

    void EndPopUpCompleted()
    { 
    }

    public void ResetRotation()
    {
        _Transform.rotation = _StartRotation;
    }
}
