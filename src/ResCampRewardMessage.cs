using System.Collections.Generic;

/// <summary>
/// What an event reward gave: the items, and the characters to show first. IsExtend tells which
/// manager's event paid it (CampSpecialMgr when true).
/// </summary>
public class ResCampRewardMessage : Message
{
    public List<ItemInfo> RewardList { get; set; }

    public List<SoulPieceInfo> ShowCharacterList { get; set; }

    public bool IsExtend { get; set; }
}
