/// <summary>
/// The main scene's state: which of its scenes is showing, and where the player's actor stands.
/// It puts the player's and the other players' actors in the scene when it starts.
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

    void Start()
    {
        MainSceneActorUtil actorUtil = MainSceneActorUtil.Instance;
        actorUtil.Init();
        actorUtil.SpawnAllPlayer();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MainSceneActorUtil actorUtil = MainSceneActorUtil.Instance;
        if (actorUtil != null)
        {
            actorUtil.UnInit();
        }
    }
}
