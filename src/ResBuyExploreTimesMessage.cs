/// <summary>
/// Reply to ReqBuyExploreTimesMessage; Result 0 means bought.
/// </summary>
public class ResBuyExploreTimesMessage : Message
{
    public int Result { get; set; }
}
