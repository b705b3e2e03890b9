/*
 * Holds HP entries for the player side and the boss side. Unlike the other requests' setters,
 * these keep the caller's list objects rather than copying them.
 */
using System.Collections.Generic;

public class ReqSyncExploreHpMessage : Message
{
    public List<SyncHp> PlayerList { get; set; }
    public List<SyncHp> BossList { get; set; }

    public void SetPlayerList(List<SyncHp> list)
    {
        PlayerList = list;
    }

    public void SetBossList(List<SyncHp> list)
    {
        BossList = list;
    }
}
