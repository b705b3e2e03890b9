using System.Collections.Generic;

/// <summary>
/// The rob's answer: Result 0 when the fight may start, its battle level, the opponent's team and
/// the rob reward.
/// </summary>
public class ResEscortRobMessage : Message
{
    public int Result { get; set; }
    public long PlayerId { get; set; }
    public int LevelId { get; set; }
    public List<CharacterInfos> Opponents { get; set; }
    public List<ItemInfo> Reward { get; set; }
}
