// Stand-in for Unity's scene management: a plain replacement, not Unity. Engine.cs builds the
// scenes through the host's builder and loads them at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, null);

        /// <summary>The scene replaces this one at the end of a frame once allowSceneActivation is true and no load asked before it waits.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}
