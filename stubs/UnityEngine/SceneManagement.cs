// Stand-in for Unity's UnityEngine.SceneManagement (not the real engine): SceneManager.LoadScene
// asks EngineHost to load the scene at the end of the frame. Scenes are the builders registered
// with EngineHost.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current (or next) frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
    }
}
