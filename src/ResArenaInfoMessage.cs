using System.Collections.Generic;

/// <summary>
/// The player's arena state. FightCD and SettleLeftTime are seconds left; BuyTimes is how many
/// fights were bought today, which picks the next price in ArenaSetting.AddTimesCost.
/// </summary>
public class ResArenaInfoMessage : Message
{
    public ArenaInfo SelfInfo { get; set; }

    public float FightCD { get; set; }

    public float SettleLeftTime { get; set; }

    public int TotalWinTimes { get; set; }

    public int BuyTimes { get; set; }

    public List<int> FightCharacterList { get; set; }
}
