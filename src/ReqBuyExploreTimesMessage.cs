/// <summary>
/// Buys one more explore challenge at the price the client showed (soul).
/// </summary>
public class ReqBuyExploreTimesMessage : Message
{
    public int Price { get; set; }
}
