/*
 * Registers this object's camera as the scene manager's active camera while enabled, and on
 * disable clears it only if still registered.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SetActiveCamera : MonoBehaviour
{
    private Camera _camera;

    private void Awake()
    {
        // Awake runs before OnEnable, so the camera is cached before registration.
        _camera = GetComponent<Camera>();
    }

    private void OnEnable()
    {
        Singleton<GameSceneManager>.Instance.ActiveCamera = _camera;
    }

    private void OnDisable()
    {
        // A camera enabled later keeps its registration.
        if (Singleton<GameSceneManager>.Instance != null && Singleton<GameSceneManager>.Instance.ActiveCamera == _camera)
        {
            Singleton<GameSceneManager>.Instance.ActiveCamera = null;
        }
    }
}
