using UnityEngine;

/// <summary>
/// The game's clocks: SystemTime runs in real time and drives countdowns; FixedTime and
/// BuffFixedTime run in game time, so they stop while the game is paused (time scale 0).
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
    private bool _isPaused;

    public event Callback<bool> OnPauseEvent;

    public float SystemTime
    {
        get
        {
            return Time.realtimeSinceStartup;
        }
    }

    public int SystemTimeInt
    {
        get
        {
            return (int)SystemTime;
        }
    }

    public float FixedTime
    {
        get
        {
            return Time.time;
        }
    }

    public float BuffFixedTime
    {
        get
        {
            return Time.time;
        }
    }

    public bool IsPaused
    {
        get
        {
            return _isPaused;
        }
    }

    void Update()
    {
        bool isPaused = Time.timeScale == 0f;
        if (isPaused != _isPaused)
        {
            _isPaused = isPaused;
            if (OnPauseEvent != null)
            {
                OnPauseEvent(isPaused);
            }
        }
    }
}
