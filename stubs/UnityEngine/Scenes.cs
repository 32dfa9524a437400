// Stand-in for Unity's engine: scene loading, by the name or build index the host registered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// Carries only a name, where Unity's Scene also has a build index, a load state and root
        /// objects.
        /// </summary>
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;

        public static void LoadScene(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been registered.");
            else Engine.LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count)
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been registered.");
            else Engine.LoadScene(sceneBuildIndex);
        }
    }
}
