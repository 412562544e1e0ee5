/*
 * Shows a TextMesh message that fades in, optionally rising from StartingYOffset below its start
 * position, holds for ActiveDuration, and then fades out. When ListenToEvent is set, Awake
 * subscribes to PopupTextEvent so any raised event's text is shown here. All tweens carry this
 * component as target, so they can be completed or killed together.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class PopUpText : MonoBehaviour
{
    private Transform _Transform;
    private Quaternion _StartRotation;
    private Vector3 _StartPosition;
    public TextMesh _TextUI;

    public bool ListenToEvent = true;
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

        if (ListenToEvent)
        {
            EventManager.Instance.AddListener<PopupTextEvent>(StartPopupEvent);
        }
    }

    public void StartPopUp(string text)
    {
        // Completing snaps any earlier tween to its end values before the new ones begin.
        DOTween.Complete(this);

        if (Moving) {
            _Transform.localPosition = new Vector3(_StartPosition.x,
                                                    _StartPosition.y + StartingYOffset,
                                                    _StartPosition.z);

            // The slide back to the saved local position takes the same EnterDuration as the
            // fade-in.
            DOTween.To(() => _Transform.localPosition, x => _Transform.localPosition = x, _StartPosition, EnterDuration).SetTarget(this);
        }

        _TextUI.text = text;
        _TextUI.color = new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0);
        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 1), EnterDuration).SetTarget(this).OnComplete(OnPopUpCompleted);
    }

    void OnPopUpCompleted() {
        StopAllCoroutines();
        StartCoroutine(EndPopUp());
    }

    public void StopTween() {
        // Running tweens are killed, and then a zero-length tween sets alpha to 0 so the text
        // disappears at once. A waiting EndPopUp coroutine is not stopped here.
        DOTween.Kill(this);
        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0), 0).SetTarget(this).OnComplete(EndPopUpCompleted);
    }

    IEnumerator EndPopUp()
    {
        yield return new WaitForSeconds(ActiveDuration);

        DOTween.To(() => _TextUI.color, x => _TextUI.color = x, new Color(_TextUI.color.r, _TextUI.color.g, _TextUI.color.b, 0), ExitDuration).SetTarget(this).OnComplete(EndPopUpCompleted);
    }

    void EndPopUpCompleted()
    { 
    }

    public void ResetRotation() {
        _Transform.rotation = _StartRotation;
    }

    private void StartPopupEvent(PopupTextEvent e)
    {
        Debug.Log(e.Text);
        StartPopUp(e.Text);
    }
}
