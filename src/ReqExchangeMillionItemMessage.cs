/// <summary>
/// Exchanges million score for Num of the million store entry Id.
/// </summary>
public class ReqExchangeMillionItemMessage : Message
{
    public int Id { get; set; }

    public int Num { get; set; }
}
