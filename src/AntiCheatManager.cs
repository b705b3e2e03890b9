/*
 * Starts speed-hack and obscured-value detection from the Anti-Cheat Toolkit detectors and routes
 * every detection through OnCheatDetected. OnCheatDetected reports the cheat type to the server
 * with ReqPlayerHackTypeMessage and then raises CheatDetectedEvent. Types above Generic are
 * reported on every detection. Generic and lower are throttled to one report per 60 seconds of
 * unscaled time, though the event fires for each one.
 */
using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using System;

public class AntiCheatManager : Singleton<AntiCheatManager>
{
    private const float MIN_CHEAT_DETECTION_SYNC_INTERVAL = 60; // 通过检测监测到的作弊行为最小上报间隔60秒

    public event Callback<CheatType> CheatDetectedEvent;

    private CheatType _lastCheatType = CheatType.None;	
    /// <summary>
    /// Starting at float.MinValue makes the first throttled detection pass the interval check,
    /// because unscaledTime minus MinValue is far above 60.
    /// </summary>
    private float _lastCheatDetectionTime = float.MinValue;
    public string battleVerificationPrefab = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        SpeedHackDetector.StartDetection(OnSpeedHackDetected);
        ObscuredCheatingDetector.StartDetection(OnObscuredCheatingDetected);
        Singleton<GameManager>.Instance.GameStartEvent += OnGameStart;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.GameStartEvent -= OnGameStart;
        }
    }

    private void OnGameStart(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        // The check relies on enum order: only values declared after Generic count here.
        if (_lastCheatType > CheatType.Generic)
        {
            OnCheatDetected(_lastCheatType);
        }
    }

    private void OnSpeedHackDetected()
    {
        if (Global.DEBUG)
        {
            Debug.LogWarning("Speed hack detected!");
        }
        OnCheatDetected(CheatType.SpeedHack);
    }

    private void OnObscuredCheatingDetected()
    {
        if (Global.DEBUG)
        {
            Debug.LogWarning("Obscured cheating detected!");
        }
        OnCheatDetected(CheatType.ObscuredCheating);
    }

    /// <summary>
    /// 作弊被检测到
    /// </summary>
    /// <param name="cheatType"></param>
    public void OnCheatDetected(CheatType cheatType)
    {
        // Example of the throttle: a report at 100 s is sent, one at 130 s is dropped because 30
        // is not over 60, and one at 161 s is sent. The time is updated only when a report goes
        // out.
        if (cheatType > CheatType.Generic)
        {
            ReqPlayerHack(cheatType);
        }
        else
        {
            if (Time.unscaledTime - _lastCheatDetectionTime > MIN_CHEAT_DETECTION_SYNC_INTERVAL)
            {
                ReqPlayerHack(cheatType);
                _lastCheatDetectionTime = Time.unscaledTime;
            }
        }

        if (Global.DEBUG)
        { 
            Debug.LogWarning("Cheat detected: " + cheatType);
        }

        // The event and the debug log run even when the report was throttled.
        if (CheatDetectedEvent != null)
        {
            CheatDetectedEvent(cheatType);
        }
    }

    private void ReqPlayerHack(CheatType cheatType)
    {
        ReqPlayerHackTypeMessage message = new ReqPlayerHackTypeMessage();
        // The enum is sent as its integer value, so the server relies on that numbering.
        message.Type = (int)cheatType;
        Singleton<UnityNetWork>.Instance.SendMessage(message, true);
    }
}
