/// <summary>
/// Claims a finished achievement's reward; answered with ResAchievementInfoMessage.
/// </summary>
public class ReqAchievementRewardMessage : Message
{
    public int Id { get; set; }
}
