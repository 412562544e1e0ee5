/*
 * Fades a full-screen GUITexture to clear when the scene starts and to black when EndScene is
 * called. Starting either fade stops both stored coroutines first, so only one fade runs at a
 * time. IsInTransition is true while a fade runs, and OnFadeIn or OnFadeOut is invoked when the
 * matching fade ends.
 */
using UnityEngine;
using System.Collections;

public class ScreenFader : MonoBehaviour
{
    private SpriteRenderer _FadeTexture;
    private bool _IsInTransition;
    private IEnumerator _StartCoroutine;
    private IEnumerator _EndCoroutine;
    public delegate void ScreenFaderDelegate();
    public ScreenFaderDelegate OnFadeIn;
    public ScreenFaderDelegate OnFadeOut;

    public float FadeSpeed = 1.5f;

    private GUITexture guiTexture;

    public bool IsInTransition
    {
        get { return _IsInTransition; }
    }

    void Start()
    {
        StartScene();
    }

    void Awake()
    {
        guiTexture = GetComponent<GUITexture>();
        // Sizing the pixel inset to the screen makes the texture cover the whole view.
        guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
    }

    /// <summary>
    /// Each call moves the colour FadeSpeed * deltaTime of the remaining way, so the fade slows
    /// near the end. At 1.5 and 60 fps, that is 2.5% of the remaining way per frame.
    /// </summary>
    private void FadeToClear()
    {
        // Lerp the colour of the texture between itself and transparent.
        guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, FadeSpeed * Time.deltaTime);
    }

    private void FadeToBlack()
{
        // Lerp the colour of the texture between itself and black.
        guiTexture.color = Color.Lerp(guiTexture.color, Color.black, FadeSpeed * Time.deltaTime);
    }

    public void StartScene()
    {
        _IsInTransition = true;
        if (_StartCoroutine != null) StopCoroutine(_StartCoroutine);
        if (_EndCoroutine != null) StopCoroutine(_EndCoroutine);
        _StartCoroutine = StartSceneCoroutine();
        StartCoroutine(_StartCoroutine);
    }

    public void EndScene()
    {
        _IsInTransition = true;
        guiTexture.enabled = true;
        if (_StartCoroutine != null) StopCoroutine(_StartCoroutine);
        if (_EndCoroutine != null) StopCoroutine(_EndCoroutine);
        _EndCoroutine = EndSceneCoroutine();
        StartCoroutine(_EndCoroutine);
    }

    /// <summary>
    /// The lerp only approaches its target, so the loop stops once alpha drops to 0.05 and the
    /// colour is then set to exactly clear.
    /// </summary>
    private IEnumerator StartSceneCoroutine()
    {
        // Fade the texture to clear.
        while (guiTexture.color.a > 0.05f)
        {
            FadeToClear();

            // Wait for a frame
            yield return null;
        }

        // Make sure that the texture is clear
        guiTexture.color = Color.clear;

        _IsInTransition = false;

        if (OnFadeIn != null) OnFadeIn();
    }

    private IEnumerator EndSceneCoroutine()
    {
        // Fade the texture to black
        while (guiTexture.color.a < 0.95f)
        {
            FadeToBlack();

            // Wait for a frame
            yield return null;
        }

        guiTexture.color = Color.black;

        _IsInTransition = false;

        if (OnFadeOut != null) OnFadeOut();
    }
}
