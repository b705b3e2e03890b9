/*
 * Keeps the gang activity list in step with the server and raises events from its replies. Init
 * hooks the two server replies. The full-list reply replaces the list and the current activity id,
 * starts a repeating timer the first time, and raises the all-update event. The start reply
 * replaces or adds one entry, then raises the start result, self-info, single-update and cooldown
 * events, plus the finished event when the boss hp is at or below 0. OnLogout cancels the timer,
 * and Destroy unhooks the replies before doing the same.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 帮会副本: the gang's running activities, the one the gang is on, and the player's tries. The
/// cooldown and the close time count down every second.
/// </summary>
public class GangActivityMgr : GameSystem
{
    /// <summary>
    /// Raised with the activity id after a start reply has stored that activity's new info.
    /// </summary>
    public event Callback<int> OnSingleGangActivityUpdateEvent;
    public event Callback OnAllGangActivitiesUpdateEvent;
    public event Callback<int> OnGangActivityCloseTimeTickEvent;
    public event Callback<GangInstanceSelfInfo> OnGangActivitySelfInfoChangeEvent;
    public event Callback<int> OnGangActivityFinishedEvent;
    public event Callback<int> OnGangActivityCDTickEvent;
    public event Callback<StartGangActivityResult> OnStartActivityResultEvent;

    /// <summary>
    /// Filled wholesale by the full-list reply; SetActivity keeps one entry per id for start
    /// replies.
    /// </summary>
    private List<ActivityInfo> _activityList = new List<ActivityInfo>();
    private int _curActivityId;
    private string _curActivityPlayerName = string.Empty;
    /// <summary>
    /// Null until the first full-list reply; reset to null by OnLogout so the next full-list reply
    /// starts a new one.
    /// </summary>
    private TimerEvent _timer;

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResGangActivityInfosMessage += ResGangActivityInfos;
        protocol.OnResStartGangActivityMessage += ResStartGangActivity;
    }

    public override void OnLogin(bool isInit)
    {
        // Only an initial login clears the list and the current id; the last player name is kept
        // either way.
        if (isInit == false)
            return;
        _activityList.Clear();
        _curActivityId = 0;
    }

    public override void OnLogout()
    {
        // The timer is cancelled before the reference is dropped, because once the reference is
        // gone there is no handle left to stop Tick.
        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;
            protocol.OnResGangActivityInfosMessage -= ResGangActivityInfos;
            protocol.OnResStartGangActivityMessage -= ResStartGangActivity;
        }
        // Reuses OnLogout to stop the timer once the replies are unhooked.
        OnLogout();
    }

    public int CurActivityId
    {
        get { return _curActivityId; }
    }

    public ActivityInfo CurActivityInfo
    {
        // Null when no entry has the current id, for example id 0 before any full-list reply.
        get { return GetActivityInfoById(_curActivityId); }
    }

    /// <summary>
    /// The player in the fight when a start was refused with OtherInBattle.
    /// </summary>
    public string CurActivityPlayerName
    {
        get { return _curActivityPlayerName; }
    }

    public ActivityInfo GetActivityInfoById(int id)
    {
        for (int i = 0; i < _activityList.Count; i++)
        {
            if (_activityList[i].Id == id)
                return _activityList[i];
        }
        return null;
    }

    /// <summary>
    /// True only when the info and the config both exist and the tries used are below the daily
    /// count; Times 2 with DayTimes 3 gives true, Times 3 gives false.
    /// </summary>
    public bool HasChanllengeTimes(int id)
    {
        ActivityInfo info = GetActivityInfoById(id);
        GangInstanceConfig config = Singleton<ConfigManager>.Instance.GangInstancesConfig.GetConfigById(id);
        return info != null && config != null && info.SelfInfo.Times < config.DayTimes;
    }

    public static int GetActivityBoss(int instanceId)
    {
        GangInstanceConfig config = Singleton<ConfigManager>.Instance.GangInstancesConfig.GetConfigById(instanceId);
        // 0 when no config has this id.
        return config == null ? 0 : config.BossId;
    }

    public void ReqStartActivity(int id)
    {
        ReqStartGangActivityMessage message = new ReqStartGangActivityMessage();
        message.ActivityId = id;
        // Only sends the request; the outcome arrives in ResStartGangActivity.
        Singleton<UnityNetWork>.Instance.SendMessage(message);
    }

    private void Tick()
    {
        for (int i = 0; i < _activityList.Count; i++)
        {
            ActivityInfo info = _activityList[i];
            // Clamped at 0, so a cooldown of 1 becomes 0 and stays 0 on later ticks. Both tick
            // events fire for every entry each second, even for entries already at 0.
            info.ActivityCD = Mathf.Max(0, info.ActivityCD - 1);
            info.ActivityCloseLeftTime = Mathf.Max(0, info.ActivityCloseLeftTime - 1);
            if (OnGangActivityCDTickEvent != null)
                OnGangActivityCDTickEvent(info.Id);
            if (OnGangActivityCloseTimeTickEvent != null)
                OnGangActivityCloseTimeTickEvent(info.Id);
        }
    }

    private void SetActivity(ActivityInfo info)
    {
        // A matching id is replaced in place, which keeps the list order; an info with a new id is
        // added at the end.
        for (int i = 0; i < _activityList.Count; i++)
        {
            if (_activityList[i].Id == info.Id)
            {
                _activityList[i] = info;
                return;
            }
        }
        _activityList.Add(info);
    }

    #region Net
    private void ResGangActivityInfos(Message msg)
    {
        ResGangActivityInfosMessage message = msg as ResGangActivityInfosMessage;
        _curActivityId = message.CurActivityId;
        // Activities that the server leaves out of this reply are dropped from the list.
        _activityList.Clear();
        _activityList.AddRange(message.ActivityList);
        // The timer is created only once, so repeated full-list replies do not stack timers that
        // would count down faster. It runs on unscaled time, so changes to the game's time scale
        // do not slow the countdown.
        if (_timer == null)
        {
            _timer = Singleton<TimerEventMgr>.Instance.Add(1f, Tick, 0, 1f, TimeType.Unscaled);
        }
        if (OnAllGangActivitiesUpdateEvent != null)
            OnAllGangActivitiesUpdateEvent();
    }

    private void ResStartGangActivity(Message msg)
    {
        ResStartGangActivityMessage message = msg as ResStartGangActivityMessage;
        // Stored on every reply, whatever the result.
        _curActivityPlayerName = message.PlayerName;
        ActivityInfo info = message.Info;
        // The entry is stored before any event fires, so handlers that call GetActivityInfoById
        // see the new state.
        SetActivity(info);
        if (OnStartActivityResultEvent != null)
            OnStartActivityResultEvent((StartGangActivityResult)message.Result);
        if (OnGangActivitySelfInfoChangeEvent != null)
            OnGangActivitySelfInfoChangeEvent(info.SelfInfo);
        if (OnSingleGangActivityUpdateEvent != null)
            OnSingleGangActivityUpdateEvent(info.Id);
        if (OnGangActivityCDTickEvent != null)
            OnGangActivityCDTickEvent(info.Id);
        // Hp at or below 0 raises the finished event, after all the other events.
        if (info.Info.Hp <= 0 && OnGangActivityFinishedEvent != null)
            OnGangActivityFinishedEvent(info.Id);
    }
    #endregion
}
