// Stands in for UnityEngine.SceneManagement: scenes are not written, so LoadScene logs "[Scene] Loading <name>" and, at the
// end of the frame (Unity loads on the next frame), destroys every root object not marked DontDestroyOnLoad and makes the scene active.
namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        public string name { get; internal set; }
    }

    public partial class SceneManager
    {
        static Scene s_Active = new Scene { name = "" };

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName)
        {
            Debug.Log("[Scene] Loading " + sceneName);
            EngineLoop.AtEndOfFrame(() =>
            {
                foreach (var go in EngineLoop.s_Objects.ToArray())
                    if (go.transform.parent == null && !go.m_DontDestroyOnLoad) EngineLoop.DestroyNow(go);
                s_Active = new Scene { name = sceneName };
            });
        }

        internal static void Reset() => s_Active = new Scene { name = "" };
    }
}
