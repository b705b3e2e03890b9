/// <summary>
/// Exchanges soul once; Type is an ExchangeType.
/// </summary>
public class ReqExchangeMessage : Message
{
    public int Type { get; set; }
}
