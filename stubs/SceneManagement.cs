/*
 * Stand-in for UnityEngine.SceneManagement: a load happens at the end of the frame with the
 * builder that start/ registered under that name, and prints "scene: NAME".
 */
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName, null);

        /// <summary>Its progress is 1 once the scene is loaded.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.RequestScene(sceneName, operation);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
