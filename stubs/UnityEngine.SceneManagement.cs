// Stand-in for Unity's scene loading (namespace UnityEngine.SceneManagement). Scenes are engine
// assets and are not written here, so a load prints and records the name and the objects stay.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        /// <summary>The objects of the scene that have no parent, in joining order.</summary>
        public GameObject[] GetRootGameObjects() => GameObject.scene.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static string loaded;

        public static void LoadScene(string sceneName)
        {
            loaded = sceneName;
            Debug.Log("load scene " + sceneName);
        }

        public static Scene GetActiveScene() => new Scene { name = loaded };
    }
}
