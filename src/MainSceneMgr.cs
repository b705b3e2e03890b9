using System.Collections.Generic;

/// <summary>
/// The other players shown in the main scene, by player id.
/// </summary>
public class MainSceneMgr : GameSystem
{
    private Dictionary<long, PlayerSyncInfo> _otherPlayerDict = new Dictionary<long, PlayerSyncInfo>();

    /// <summary>
    /// Null for a player not in the scene.
    /// </summary>
    public PlayerSyncInfo GetOtherPlayerInfoById(long playerId)
    {
        PlayerSyncInfo info;
        _otherPlayerDict.TryGetValue(playerId, out info);
        return info;
    }

    public override void OnLogout()
    {
        _otherPlayerDict.Clear();
    }
}
