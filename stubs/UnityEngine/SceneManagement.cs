// Stand-in for Unity's UnityEngine.SceneManagement and UnityEngine.Events (not the real engine):
// SceneManager.LoadScene asks EngineHost to load the scene at the end of the frame; sceneLoaded is
// raised after the load. Scenes are the builders registered with EngineHost.RegisterScene.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads the scene at the end of the current (or next) frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);

        public static Scene GetActiveScene() => new Scene(EngineHost.CurrentScene);

        internal static void RaiseSceneLoaded(string name)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> d in sceneLoaded.GetInvocationList())
            {
                try { d(new Scene(name), LoadSceneMode.Single); }
                catch (Exception e) { EngineHost.ReportException(e); }
            }
        }
    }
}
