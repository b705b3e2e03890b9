/// <summary>
/// IsShowBossReward 1 means the real boss reward is shown.
/// </summary>
public class ResIsOpenRealBossMessage : Message
{
    public int IsShowBossReward { get; set; }
}
