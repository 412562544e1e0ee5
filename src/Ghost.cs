/*
 * Base behaviour for the ghosts. Initialize caches the Spine skeleton, the parent GhostSpawner and
 * a child FearedObject, so subclasses must call it before Die or any fade. Die marks the ghost
 * dead and hides its FearedObject. One second later it deactivates the object, tells the spawner
 * FinishSpawning and plays a sound. Alpha fades all go through FadeSpine, which eases skeleton.a
 * frame by frame, stores the end value in CurrentAlpha and lets only one fade run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine;

public class Ghost : MonoBehaviour {
    public GhostLocation _GhostLocation;
    public Vector3 SpawnPosition;
    private FearedObject _FearedObject;
    protected GhostSpawner ghostSpawner;
    protected SkeletonAnimation _skelAnim;
    public bool IsDead = false;

    protected Spine.Skeleton skeleton;

    protected string currentAnimationName = string.Empty;

    protected void Initialize()
    {
        skeleton = GetComponent<SkeletonAnimation>().skeleton;
        ghostSpawner = GetComponentInParent<GhostSpawner>();
        _skelAnim = GetComponent<SkeletonAnimation>();
        IsDead = false;
        _FearedObject = GetComponentInChildren<FearedObject>();
    }

    private void Update()
    {
        // Re-reads the skeleton reference every frame, so fades write to whatever skeleton the
        // SkeletonAnimation currently holds.
        skeleton = GetComponent<SkeletonAnimation>().skeleton;
    }

    public void Die()
    {
        IsDead = true;
        _FearedObject.IsVisible = false;
        // Unity cannot start a coroutine on an inactive object. A ghost that is already hidden is
        // only marked dead, and the spawner is not notified from here.
        if (this.gameObject.activeInHierarchy)
            StartCoroutine(UnSpawn());
    }

    IEnumerator UnSpawn()
    {
        yield return new WaitForSeconds(1f);
        // The ghost may have been hidden during the wait. Only a still-active ghost is deactivated
        // and reported, so FinishSpawning runs at most once per Die that gets this far.
        if (this.gameObject.activeInHierarchy)
        {
            // Stops other coroutines on this object, such as a running FadeSpine or a lifetime
            // timer, before the object is switched off.
            StopAllCoroutines();
            gameObject.SetActive(false);
            ghostSpawner.FinishSpawning();
            AudioManager.Instance.Play("Ghost Die");
        }
    }

    protected void ShowFrontOutside() {
        // DOTween.Clear kills every active tween, not only this ghost's. The sprite then starts
        // fully transparent, fades in over 1 s and moves to (0, -1.5, 10) over 3 s.
        DOTween.Clear();
        gameObject.SetActive(true);
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);
        GetComponent<SpriteRenderer>().DOFade(1f, 1f);
        transform.DOMove(new Vector3(0f, -1.5f, 10f), 3f);
    }

    public void FadeOutGhost() {
        // Die runs only once the one-second fade to transparent completes.
        GetComponent<SpriteRenderer>().DOFade(0f, 1f).OnComplete(Die);
    }

    public void FadeInSpine() {
    }

    public void SetLoopAnimation(string animationName) {
        if (currentAnimationName != animationName) {
            // Example: with AnimationName empty, calling with "Walk" records "Walk" and loops it
            // on track 0. A second call with "Walk" fails the check above and does nothing.
            if (_skelAnim.AnimationName == null || _skelAnim.AnimationName.Length == 0 || _skelAnim.AnimationName != currentAnimationName) {
                currentAnimationName = animationName;
                _skelAnim.state.SetAnimation(0, animationName, true);
            }
        }
    }

    public void FadeInSpine(float duration)
    {
        StartCoroutine(FadeSpine(0f, 1f, duration));
    }

    public void FadeOutSpine(float duration)
    {
        StartCoroutine(FadeSpine(1f, 0f, duration));
    }

    bool isFading = false;
    public float CurrentAlpha;

    public void FadeTo(float duration, float alpha)
    {
        // Starts from CurrentAlpha, which only a finished FadeSpine updates, not from the live
        // skeleton alpha.
        StartCoroutine(FadeSpine(CurrentAlpha, alpha, duration));
    }

    IEnumerator FadeSpine(float from, float to, float lerpTime)
    {
        // A fade requested while another is running is dropped with a warning, not queued.
        if (isFading)
        {
            Debug.LogWarning("Ghost currently fading");
            yield break;
        }

        isFading = true;

        float currentLerpTime = 0f;

        while (currentLerpTime < lerpTime)
        {
            Debug.Log("Object name " + this.gameObject.name);
            // Example: a fade from 0 to 1 over 2 s gives alpha 0.25 after 0.5 s.
            skeleton.a = Mathf.Lerp(from, to, currentLerpTime / lerpTime);
            currentLerpTime += Time.deltaTime;
            yield return null;
        }

        // The loop ends before the ratio reaches 1, so the target is set exactly here. With
        // lerpTime 0 the loop is skipped and the alpha jumps straight to the target.
        skeleton.a = to;
        CurrentAlpha = to;

        isFading = false;
    }
}
