/// <summary>
/// Answer to the resource update reward claim.
/// </summary>
public class ResGetResourceUpdateRewardMessage : Message
{
    /// <summary>
    /// 0 granted, 1 already claimed.
    /// </summary>
    public int Result { get; set; }
}
