/// <summary>
/// Recharge switch; State 1 is open.
/// </summary>
public class ResRechargeStateMessage : Message
{
    public int State { get; set; }
}
