// Stand-in for UnityEngine.SceneManagement: scenes are not written, so loading one records its name and drops
// the objects that DontDestroyOnLoad does not keep.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name => m_Name ?? "";
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        static string activeScene;

        public static Scene GetActiveScene() => new Scene { m_Name = activeScene };

        public static void LoadScene(string sceneName)
        {
            activeScene = sceneName;
            EngineLoop.UnloadScene();
        }

        // Completes in the next frame in which allowSceneActivation is true; until then progress stays at 0.9.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.m_OnActivate = () => LoadScene(sceneName);
            EngineLoop.AddPendingLoad(op);
            return op;
        }

        internal static void Reset()
        {
            activeScene = null;
        }
    }
}
