using UnityEngine;

/// <summary>
/// Holds the camera of the scene that is active now (set by SetActiveCamera).
/// </summary>
public class GameSceneManager : Singleton<GameSceneManager>
{
    private Camera _activeCamera;

    public Camera ActiveCamera
    {
        get
        {
            return _activeCamera;
        }
        set
        {
            _activeCamera = value;
        }
    }
}
