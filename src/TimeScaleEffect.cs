using UnityEngine;

/// <summary>
/// A slow-motion: game time goes to scale (lerped over lerpTime or at once), stays there for
/// holdTime, then returns (lerped or at once) to the time scale it had before. Runs on unscaled
/// time.
/// </summary>
public class TimeScaleEffect
{
    private enum Phase
    {
        Enter,
        Hold,
        Exit,
    }

    private bool _isEnabled;
    private Phase _phase;
    private float _phaseTime;
    private float _normalScale = 1f;
    private float _scale;
    private float _lerpTime;
    private float _holdTime;
    private bool _exitLerp;

    public bool IsEnabled
    {
        get { return _isEnabled; }
    }

    public void Start(float scale, float lerpTime, float holdTime, bool enterLerp, bool exitLerp)
    {
        // A restart while running keeps the scale from before the first start.
        if (!_isEnabled)
        {
            _normalScale = Time.timeScale;
        }
        _isEnabled = true;
        _scale = scale;
        _lerpTime = lerpTime;
        _holdTime = holdTime;
        _exitLerp = exitLerp;
        _phaseTime = 0;

        if (enterLerp && lerpTime > 0)
        {
            _phase = Phase.Enter;
        }
        else
        {
            Time.timeScale = scale;
            _phase = Phase.Hold;
        }
    }

    /// <summary>
    /// Advances the effect; false once it has ended.
    /// </summary>
    public bool Update()
    {
        if (!_isEnabled)
        {
            return false;
        }

        _phaseTime += Time.unscaledDeltaTime;
        if (_phase == Phase.Enter)
        {
            if (_phaseTime >= _lerpTime)
            {
                Time.timeScale = _scale;
                _phase = Phase.Hold;
                _phaseTime = 0;
            }
            else
            {
                Time.timeScale = Mathf.Lerp(_normalScale, _scale, _phaseTime / _lerpTime);
            }
        }
        else if (_phase == Phase.Hold)
        {
            if (_phaseTime >= _holdTime)
            {
                if (_exitLerp && _lerpTime > 0)
                {
                    _phase = Phase.Exit;
                    _phaseTime = 0;
                }
                else
                {
                    Stop();
                }
            }
        }
        else
        {
            if (_phaseTime >= _lerpTime)
            {
                Stop();
            }
            else
            {
                Time.timeScale = Mathf.Lerp(_scale, _normalScale, _phaseTime / _lerpTime);
            }
        }

        return _isEnabled;
    }

    public void Stop()
    {
        _isEnabled = false;
        Time.timeScale = _normalScale;
    }
}
