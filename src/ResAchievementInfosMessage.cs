using System.Collections.Generic;

/// <summary>
/// Every achievement of the player, sent at game start.
/// </summary>
public class ResAchievementInfosMessage : Message
{
    public List<AchievementInfo> AchievementList { get; set; }
}
