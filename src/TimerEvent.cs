/// <summary>
/// One scheduled call of TimerEventMgr. Repeat 0 runs until cancelled; otherwise it runs Repeat times.
/// </summary>
public class TimerEvent
{
    private Callback _callback;
    private Callback<object> _paramCallback;
    private Callback _completeCallback;
    private object _param;
    private int _repeat;
    private int _count;
    private float _interval;
    private TimeType _timeType;
    private float _nextTime;
    private bool _isCancelled;

    public TimerEvent(float delay, Callback callback, Callback<object> paramCallback, object param, int repeat, float interval, TimeType timeType)
    {
        _callback = callback;
        _paramCallback = paramCallback;
        _param = param;
        _repeat = repeat;
        _interval = interval;
        _timeType = timeType;
        _nextTime = TimerEventMgr.GetTime(timeType) + delay;
    }

    /// <summary>
    /// Called once after the last of its Repeat runs.
    /// </summary>
    public Callback CompleteCallback
    {
        set
        {
            _completeCallback = value;
        }
    }

    public bool IsCancelled
    {
        get
        {
            return _isCancelled;
        }
    }

    public void Cancel()
    {
        _isCancelled = true;
    }

    /// <summary>
    /// Runs the call when its time has come; returns false once the event is finished.
    /// </summary>
    public bool Tick()
    {
        if (_isCancelled)
        {
            return false;
        }
        if (TimerEventMgr.GetTime(_timeType) < _nextTime)
        {
            return true;
        }
        ++_count;
        _nextTime += _interval;
        if (_callback != null)
        {
            _callback();
        }
        if (_paramCallback != null)
        {
            _paramCallback(_param);
        }
        if (_repeat != 0 && _count >= _repeat)
        {
            _isCancelled = true;
            if (_completeCallback != null)
            {
                _completeCallback();
            }
        }
        return !_isCancelled;
    }
}
