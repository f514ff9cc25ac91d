// Stand-in for Unity's scene loading (namespace UnityEngine.SceneManagement): it records the request, and the
// host builds the scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int active;         // host: the scene built last
        public static int requested = -1; // host: the scene asked for, -1 while none is

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

        public static void LoadScene(int sceneBuildIndex) { requested = sceneBuildIndex; }

        public static void LoadSceneAsync(int sceneBuildIndex) { requested = sceneBuildIndex; }
    }
}
