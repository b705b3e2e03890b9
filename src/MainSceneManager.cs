/// <summary>
/// The main scene's state: which of its scenes is showing, and where the player's actor stands.
/// </summary>
public class MainSceneManager : SceneSingleton<MainSceneManager>
{
    private SceneType _curSceneType = SceneType.Home;
    private SceneType _playerSceneType = SceneType.Home;

    public SceneType CurSceneType
    {
        get { return _curSceneType; }
        set { _curSceneType = value; }
    }

    public SceneType PlayerSceneType
    {
        get { return _playerSceneType; }
        set { _playerSceneType = value; }
    }
}
