/// <summary>
/// Exchanges a gift code for its reward; answered with ResExchangeCodeRewardMessage.
/// </summary>
public class ReqExchangeCodeRewardMessage : Message
{
    public string Code { get; set; }
}
