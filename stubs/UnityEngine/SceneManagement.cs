// A plain stand-in for Unity's scene management, not a rebuild of the engine: loading a scene only records its name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { active = new Scene { name = sceneName }; }
    }
}
