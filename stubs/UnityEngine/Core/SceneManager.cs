// Stand-in for Unity's SceneManager: scenes are empty and known by name; a single load destroys what is not kept.
namespace UnityEngine.SceneManagement
{
    /// <summary>Loads and unloads (empty) scenes.</summary>
    public class SceneManager
    {
        /// <summary>On the next frame: a Single load destroys every root not kept with DontDestroyOnLoad.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return new AsyncOperation(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (Transform root in Engine.s_Roots.ToArray())
                    {
                        if (!root.gameObject.m_DontDestroy)
                        {
                            root.gameObject.DestroyNow(true);
                        }
                    }
                }
            });
        }

        /// <summary>Unloads the (empty) scene on the next frame.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return new AsyncOperation(null);
        }
    }
}
