/*
 * Each Add overload wraps its arguments in a TimerEvent and appends it to a single list. The
 * one-shot overloads pass repeat 1 and interval 0. Update ticks the events present at the start of
 * the frame, then drops those flagged as cancelled. That includes finished events, because Tick
 * sets the flag after their last run. Cancel only sets the flag, so a cancelled event leaves the
 * list at the end of the next Update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs delayed and repeated calls on the frame loop, each on its own clock (TimeType).
/// </summary>
public class TimerEventMgr : Singleton<TimerEventMgr>
{
    private List<TimerEvent> _timerEventList = new List<TimerEvent>();

    public static float GetTime(TimeType timeType)
    {
        // Time.unscaledTime keeps advancing while timeScale is 0. Every other TimeType reads
        // Time.time, which stops during a pause.
        if (timeType == TimeType.Unscaled)
        {
            return Time.unscaledTime;
        }
        return Time.time;
    }

    public TimerEvent Add(float delay, Callback callback, TimeType timeType = TimeType.Scaled)
    {
        return Add(new TimerEvent(delay, callback, null, null, 1, 0f, timeType));
    }

    public TimerEvent Add(float delay, Callback callback, int repeat, float interval, TimeType timeType = TimeType.Scaled)
    {
        return Add(new TimerEvent(delay, callback, null, null, repeat, interval, timeType));
    }

    public TimerEvent Add(float delay, Callback callback, Callback complete, int repeat, float interval, TimeType timeType = TimeType.Scaled)
    {
        TimerEvent timerEvent = new TimerEvent(delay, callback, null, null, repeat, interval, timeType);
        timerEvent.CompleteCallback = complete;
        return Add(timerEvent);
    }

    public TimerEvent Add(float delay, Callback<object> callback, object param, TimeType timeType = TimeType.Scaled)
    {
        return Add(new TimerEvent(delay, null, callback, param, 1, 0f, timeType));
    }

    private TimerEvent Add(TimerEvent timerEvent)
    {
        _timerEventList.Add(timerEvent);
        return timerEvent;
    }

    public void Cancel(TimerEvent timerEvent)
    {
        if (timerEvent != null)
        {
            timerEvent.Cancel();
        }
    }

    void Update()
    {
        // Events added by a callback wait for the next frame.
        int count = _timerEventList.Count;
        for (int i = 0; i < count; ++i)
        {
            _timerEventList[i].Tick();
        }
        // Removal runs after the loop, so a callback that cancels another event does not shift
        // indexes mid-iteration.
        _timerEventList.RemoveAll(e => e.IsCancelled);
    }
}
