using UnityEngine;

/// <summary>
/// Changes scene by name. When the current scene holds a ScreenFader, it fades to black first and
/// the scene loads once the fade ends.
/// </summary>
public static class SceneManager
{
    public static void SwitchScene(string name)
    {
        ScreenFader fader = Object.FindObjectOfType<ScreenFader>();
        if (fader == null)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
            return;
        }
        // Assigned, not added, so a second call before the fade ends loads only the latest scene.
        fader.OnFadeOut = () => UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        fader.EndScene();
    }
}
