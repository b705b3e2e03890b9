using UnityEngine;

/// <summary>
/// Holds the camera of the scene that is active now (set by SetActiveCamera).
/// </summary>
public class GameSceneManager : Singleton<GameSceneManager>
{
    private Camera _activeCamera;
    private Vector3 _shakeAmplitude;
    private float _shakeTimeLeft;
    private float _shakeFrequency;
    private Vector3 _cameraPosition;

    public Transform ActiveCameraTransfom
    {
        get
        {
            return _activeCamera.transform;
        }
    }

    /// <summary>
    /// Shakes the active camera about where it stands, amplitude in each direction, frequency
    /// times a second, for time seconds.
    /// </summary>
    public void ShakeCamera(Vector3 amplitude, float time, float frequency)
    {
        if (_activeCamera == null)
        {
            return;
        }
        if (_shakeTimeLeft <= 0)
        {
            _cameraPosition = _activeCamera.transform.position;
        }
        _shakeAmplitude = amplitude;
        _shakeTimeLeft = time;
        _shakeFrequency = frequency;
    }

    void Update()
    {
        if (_shakeTimeLeft <= 0 || _activeCamera == null)
        {
            return;
        }
        _shakeTimeLeft -= Time.deltaTime;
        float wave = _shakeTimeLeft > 0 ? Mathf.Sin((_shakeTimeLeft * _shakeFrequency + 0.25f) * 2 * Mathf.PI) : 0;
        _activeCamera.transform.position = _cameraPosition + _shakeAmplitude * wave;
    }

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
