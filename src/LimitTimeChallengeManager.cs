/*
 * Tracks running limit-time challenges from server replies, each reply replacing the whole set and
 * turning seconds left into end times. A repeating one-second timer on the unscaled clock starts
 * with the first reply that has any challenge, drops expired challenges and stops when none
 * remain. Listeners hear of every tick and of each recomputation of the soonest-ending challenge.
 * Logout clears the set and stops the timer; Destroy unhooks the reply handler and stops it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running limit-time challenges: when each ends, and the one with the least time left (-1:
/// none). Ticks once a second while any runs; a challenge whose time is up is dropped.
/// </summary>
public class LimitTimeChallengeManager : GameSystem
{
    private const float TICK_INTERVAL = 1f;

    /// <summary>
    /// Challenge id to end time in Time.unscaledTime seconds, so a timeScale of 0 does not stop the
    /// countdown.
    /// </summary>
    private Dictionary<int, float> _endTimeDict = new Dictionary<int, float>();
    private int _minLeftTimeChallengeId = -1;
    /// <summary>
    /// Null while no timer runs; checked so a later reply does not start a second one.
    /// </summary>
    private TimerEvent _tickTimer;

    public event Callback OnMinLeftTimeChallengeChangedEvent;
    public event Callback OnLimitTimeChallengeTickEvent;

    public int MinLeftTimeChallengeId
    {
        get { return _minLeftTimeChallengeId; }
    }

    public LimitTimeChallengeManager()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResLimitTimeChallengeInfoMessage += ResLimitTimeChallengeInfo;
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            unity.Protocol.OnResLimitTimeChallengeInfoMessage -= ResLimitTimeChallengeInfo;
        }
        StopTick();
    }

    public override void OnLogout()
    {
        _endTimeDict.Clear();
        StopTick();
        UpdateMinLeftTimeChallenge();
    }

    /// <summary>
    /// Seconds left, 0 for a challenge that is not running.
    /// </summary>
    public float GetChallengeLeftTime(int challengeId)
    {
        float endTime;
        if (!_endTimeDict.TryGetValue(challengeId, out endTime))
        {
            return 0f;
        }
        // End time 130 at unscaled time 100 gives 30; once past the end it clamps to 0 until a
        // tick removes the entry.
        return Mathf.Max(0f, endTime - Time.unscaledTime);
    }

    private void ResLimitTimeChallengeInfo(Message msg)
    {
        ResLimitTimeChallengeInfoMessage res = msg as ResLimitTimeChallengeInfoMessage;
        _endTimeDict.Clear();
        foreach (LimitTimeChallengeInfo info in res.Challenges)
        {
            // A reply at unscaled time 100 with LeftTime 30 stores an end time of 130.
            _endTimeDict[info.ChallengeId] = Time.unscaledTime + info.LeftTime;
        }
        if (_tickTimer == null && _endTimeDict.Count > 0)
        {
            _tickTimer = Singleton<TimerEventMgr>.Instance.Add(TICK_INTERVAL, OnTick, 0, TICK_INTERVAL, TimeType.Unscaled);
        }
        UpdateMinLeftTimeChallenge();
    }

    private void OnTick()
    {
        // Expired ids are collected first because removing from a dictionary while enumerating it
        // throws.
        List<int> overList = new List<int>();
        foreach (KeyValuePair<int, float> pair in _endTimeDict)
        {
            if (pair.Value <= Time.unscaledTime)
            {
                overList.Add(pair.Key);
            }
        }
        foreach (int id in overList)
        {
            _endTimeDict.Remove(id);
        }
        if (_endTimeDict.Count == 0)
        {
            StopTick();
        }
        // End times only change on a reply, so the soonest challenge is recomputed here only when
        // one expired.
        if (overList.Count > 0)
        {
            UpdateMinLeftTimeChallenge();
        }
        if (OnLimitTimeChallengeTickEvent != null)
        {
            OnLimitTimeChallengeTickEvent();
        }
    }

    private void UpdateMinLeftTimeChallenge()
    {
        int minId = -1;
        // On equal end times the first entry enumerated wins; with no entries the id stays -1.
        float minEndTime = float.MaxValue;
        foreach (KeyValuePair<int, float> pair in _endTimeDict)
        {
            if (pair.Value < minEndTime)
            {
                minEndTime = pair.Value;
                minId = pair.Key;
            }
        }
        _minLeftTimeChallengeId = minId;
        // Raised on every recomputation, even when the id has not changed.
        if (OnMinLeftTimeChallengeChangedEvent != null)
        {
            OnMinLeftTimeChallengeChangedEvent();
        }
    }

    private void StopTick()
    {
        if (_tickTimer != null)
        {
            _tickTimer.Cancel();
            _tickTimer = null;
        }
    }
}
