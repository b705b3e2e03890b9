using System.Collections.Generic;

/// <summary>
/// The ranking lists' players, by player id.
/// </summary>
public class CharacterRankMgr : GameSystem
{
    private Dictionary<long, PlayerSyncInfo> _playerInfoDict = new Dictionary<long, PlayerSyncInfo>();

    /// <summary>
    /// Null for a player not on a ranking list.
    /// </summary>
    public PlayerSyncInfo GetPlayerInfo(long playerId)
    {
        PlayerSyncInfo info;
        _playerInfoDict.TryGetValue(playerId, out info);
        return info;
    }

    public override void OnLogout()
    {
        _playerInfoDict.Clear();
    }
}
