using System.Collections.Generic;

/// <summary>
/// The answer to ReqArenaFightMessage: 0 when the fight may start, with the opponent's fighters.
/// </summary>
public class ResArenaFightMessage : Message
{
    public int ReturnInfo { get; set; }
    public long OpponentId { get; set; }
    public List<CharacterInfos> EnemyList { get; set; }
}
