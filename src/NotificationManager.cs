/*
 * Decides which feature reminders may be scheduled and reacts to the app pausing or quitting.
 * Awake hooks GameInitEvent, and once the game initialises, OnGameInit subscribes to the login and
 * system-unlock events. Unlocking Cook or Arena sets that feature's flag, and an initial login
 * clears both flags. On pause or quit, pending notifications are cleared first and then the
 * schedule path runs, gated by IsShowNotification and the per-feature flags.
 */
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    /// <summary>
    /// Master switch that stays false until a caller sets IsShowNotification. While it is false, no
    /// feature reminder is scheduled, whatever the other flags say.
    /// </summary>
    bool _isShowNotification = false;
    private bool _isShowCookNotification;
    private bool _isShowArena;

    private void RegisterNotificationService()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        RegisterNotificationService();
        ClearLocalNotification();
        Singleton<GameInitializer>.Instance.GameInitEvent += OnGameInit;
    }

    protected override void OnDestroy()
    {
        // Each singleton is checked for null before unsubscribing, since either may already be
        // gone while the app shuts down.
        GameInitializer gameInit = Singleton<GameInitializer>.Instance;
        if (gameInit != null)
        {
            gameInit.GameInitEvent -= OnGameInit;
        }
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.GameLoginEvent -= OnGameLogin;
            gameMgr.SystemUnLockMgr.OnSystemUnlockStateChangedEvent -= OnSystemUnlockStateChanged;
        }
        base.OnDestroy();
    }

    public bool IsShowNotification
    {
        get { return _isShowNotification; }
        set { this._isShowNotification = value; }
    }

    private void OnGameInit()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        gameMgr.GameLoginEvent += OnGameLogin;
        gameMgr.SystemUnLockMgr.OnSystemUnlockStateChangedEvent += OnSystemUnlockStateChanged;
    }

    private void OnGameLogin(bool isInit)
    {
        if (!isInit)
            return;

        _isShowCookNotification = false;
        _isShowArena = false;
        ClearLocalNotification();
    }

    void OnApplicationPause(bool isPaused)
    {
        // Cleared on both pause and resume; scheduling follows only when isPaused is true.
        ClearLocalNotification();

        if (isPaused)
        {
            ScheduleLocalNotification();
        }
    }

    private void OnApplicationQuit()
    {
        ClearLocalNotification();

        ScheduleLocalNotification();
    }

    private void ScheduleLocalNotification()
    {
        if (IsShowNotification)
        {
            if (_isShowCookNotification)
                ScheduleCookNotification();

            if (_isShowArena)
                ScheduleArenaNotification();
        }
    }

    private void ClearLocalNotification()
    {

    }

    /// <summary>
    /// 判断哪些功能显示
    /// </summary>
    /// <param name="systemType"></param>
    /// <param name="isUnlock"></param>
    private void OnSystemUnlockStateChanged(SystemType systemType, bool isUnlock, int offset)
    {
        // The feature flags are set only here and are never cleared when a system locks; only an
        // initial login resets them.
        if (!isUnlock)
            return; // 系统没有解锁，无论怎样都不放推送

        if (systemType == SystemType.Cook)
            _isShowCookNotification = true;
        else if (systemType == SystemType.Arena)
            _isShowArena = true;
    }

    #region 推送安排
    private void ScheduleCookNotification()
    {
        string alertBody = LanUtil.GetLanStr(6000);
    }

    private void ScheduleArenaNotification()
    {
        string alertBody = LanUtil.GetLanStr(6002);
    }

    private void ScheduleLocalNotification(string alertBody, float hour, bool isRepeatDay)
    {

    }

    #endregion

}
