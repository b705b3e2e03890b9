using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes. An async load can be held back after loading (isActive false) until ActiveLevel.
/// </summary>
public class LevelLoader : Singleton<LevelLoader>
{
    private AsyncOperation _asyncOperation;

    public bool IsAsyncLoadingLevel
    {
        get
        {
            return _asyncOperation != null && !_asyncOperation.isDone;
        }
    }

    /// <summary>
    /// True once the async load has read the scene; it may still wait for ActiveLevel.
    /// </summary>
    public bool IsFinishAsyncLoading
    {
        get
        {
            return _asyncOperation == null || _asyncOperation.progress >= 0.9f;
        }
    }

    public void LoadLevel(string levelName, bool isActive, bool isUnloadUnusedAssets)
    {
        _asyncOperation = null;
        SceneManager.LoadScene(levelName);
        if (isUnloadUnusedAssets)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    public void LoadLevelAsync(string levelName, bool isActive, bool isUnloadUnusedAssets)
    {
        _asyncOperation = SceneManager.LoadSceneAsync(levelName);
        _asyncOperation.allowSceneActivation = isActive;
        if (isUnloadUnusedAssets)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Loads the running level's scene again.
    /// </summary>
    public void ReloadLevel()
    {
        Singleton<LevelManager>.Instance.StartLevel(SceneManager.GetActiveScene().name, false);
    }

    public void ActiveLevel()
    {
        if (_asyncOperation != null)
        {
            _asyncOperation.allowSceneActivation = true;
        }
    }
}
