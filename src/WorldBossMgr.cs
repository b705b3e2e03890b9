using System.Collections.Generic;

/// <summary>
/// World boss. Its settings are the single row of the world boss settings table; it keeps the
/// time the boss stays open (counted down on the system clock) and the other players fighting it.
/// </summary>
public class WorldBossMgr : GameSystem
{
    private float _openOverTime;
    private Dictionary<long, PlayerSyncInfo> _otherPlayerDict = new Dictionary<long, PlayerSyncInfo>();

    public static WorldBossSetting GetWorldBossSetting()
    {
        return Singleton<ConfigManager>.Instance.WorldBossSetting.GetConfigById(1);
    }

    public float OpenLeftTime
    {
        get
        {
            return UnityEngine.Mathf.Max(0f, _openOverTime - Singleton<TimeManager>.Instance.SystemTime);
        }
    }

    /// <summary>
    /// Null for a player not at the boss.
    /// </summary>
    public PlayerSyncInfo GetOtherPlayerInfoById(long playerId)
    {
        PlayerSyncInfo info;
        _otherPlayerDict.TryGetValue(playerId, out info);
        return info;
    }

    public override void OnLogout()
    {
        _openOverTime = 0f;
        _otherPlayerDict.Clear();
    }
}
