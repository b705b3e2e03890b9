// Stand-in for UnityEngine.SceneManagement: scenes hold nothing, so a load destroys every root
// object not marked DontDestroyOnLoad and sets the active scene's name, at the next frame.
namespace UnityEngine.SceneManagement
{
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
            Engine.PendingSceneLoad = () =>
            {
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.transform.parent == null && !go._dontDestroyOnLoad && !go._destroyed)
                    {
                        go.DestroyNow();
                    }
                }
                _activeScene = new Scene(sceneName);
                loaded = true;
            };
            AsyncOperation operation = new AsyncOperation();
            operation.DoneCheck = () => loaded;
            return operation;
        }
    }
}
