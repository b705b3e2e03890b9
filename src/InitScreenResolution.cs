using UnityEngine;

/// <summary>
/// Scene object of the login level; startup waits until it has started.
/// </summary>
public class InitScreenResolution : SceneSingleton<InitScreenResolution>
{
    private bool _isSuccess;

    public bool IsSuccess
    {
        get
        {
            return _isSuccess;
        }
    }

    void Start()
    {
        _isSuccess = true;
    }
}
