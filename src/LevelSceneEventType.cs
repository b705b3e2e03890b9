/// <summary>
/// Stages that LevelManager reports through LevelSceneEvent while a freshly loaded level starts.
/// </summary>
public enum LevelSceneEventType
{
    ScenePreLoaded,
    LevelInitialized,
    OnLevelEnterCheckExitEvent
}
