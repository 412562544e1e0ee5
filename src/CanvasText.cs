/*
 * Shows a text popup on a UI Text that fades in, holds, then fades out, started either by a direct
 * call or by a PopupTextEvent. StartPopUp sets the alpha to zero and tweens it to one over
 * EnterDuration. When that tween completes, the EndPopUp coroutine waits ActiveDuration and then
 * fades the text out over ExitDuration. Every tween is tagged with this component as its target,
 * which lets StartPopUp and StopTween complete or kill the running one. With the defaults a popup
 * lasts 0.5 + 2 + 0.5 = 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CanvasText : MonoBehaviour
{

    private Transform _Transform;
    private Quaternion _StartRotation;
    private Vector3 _StartPosition;
    private Text _TextUI;
    public bool ListenToEvent = true;
    public bool Moving = true;
    public float StartingYOffset = -0.5f;
    public float EnterDuration = 0.5f;
    public float ActiveDuration = 2f;
    public float ExitDuration = 0.5f;

    void Awake()
    {
        _Transform = transform;
        _StartPosition = _Transform.localPosition;
        _StartRotation = _Transform.rotation;
        // The Text component must be on this same GameObject, because every popup method reads and
        // writes its color.
        _TextUI = GetComponent<Text>();
        if (ListenToEvent)
        {
            EventManager.Instance.AddListener<PopupTextEvent>(StartPopupEvent);
        }
    }

    public void StartPopUp(string text)
    {
        // Finishes any popup tween still running on this target, so an earlier fade stops writing
        // the color before the new text is shown.
        DOTween.Complete(this);
        if (Moving)
        {
        }
        _TextUI.text = text;
        _TextUI.color = new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0);
        // Only the alpha changes; the target keeps the RGB that was in use when the call started.
        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 1), EnterDuration).SetTarget(this).OnComplete(OnPopUpCompleted);
    }

    private void OnPopUpCompleted()
    {
        // Stops an earlier hold-and-fade coroutine, so the previous popup's timer cannot cut this
        // one short.
        StopAllCoroutines();
        StartCoroutine(EndPopUp());
    }

    public void StopTween()
    {
        // Kills without completing, so pending OnComplete callbacks do not run; the zero-length
        // tween then hides the text at once.
        DOTween.Kill(this, false);
        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0), 0).SetTarget(this).OnComplete(EndPopUpCompleted);
    }

    private IEnumerator EndPopUp()
    {
        yield return new WaitForSeconds(ActiveDuration);
        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0), ExitDuration).SetTarget(this).OnComplete(EndPopUpCompleted);
    }

    private void EndPopUpCompleted()
    {
    }

    public void ResetRotation()
    {
        // Restores the world rotation captured in Awake, not the local one.
        _Transform.rotation = _StartRotation;
    }

    void StartPopupEvent(PopupTextEvent e)
    {
        StartPopUp(e.Text);
    }
}
