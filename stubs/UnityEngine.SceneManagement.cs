// Stand-in for Unity's scene manager, and its UI namespace.
namespace UnityEngine.UI { }

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() => new(active);

        // The scene that was playing ends, with its objects.
        public static void LoadScene(string sceneName)
        {
            Engine.scene.Clear();
            active = sceneName;
        }
    }
}
