// Stand-in for UnityEngine.SceneManagement: scenes hold nothing, so a load destroys every root
// object not marked DontDestroyOnLoad, sets the active scene's name and raises sceneLoaded, at the
// start of the first frame in which the load may activate.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private string _name;

        internal Scene(string name)
        {
            _name = name;
        }

        public string name
        {
            get { return _name; }
        }
    }

    public static class SceneManager
    {
        private static Scene _activeScene = new Scene(string.Empty);

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return _activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            bool loaded = false;
            AsyncOperation operation = new AsyncOperation();
            operation.DoneCheck = () => loaded;
            Engine.PendingSceneLoad = () =>
            {
                if (!operation.allowSceneActivation)
                {
                    return false;
                }
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.transform.parent == null && !go._dontDestroyOnLoad && !go._destroyed)
                    {
                        go.DestroyNow();
                    }
                }
                _activeScene = new Scene(sceneName);
                loaded = true;
                UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
                if (handler != null)
                {
                    // Always reports Single, unlike Unity, where an additive load reports
                    // Additive; this stub offers no additive load.
                    handler(_activeScene, LoadSceneMode.Single);
                }
                return true;
            };
            return operation;
        }
    }
}
