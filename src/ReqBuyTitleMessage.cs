/// <summary>
/// Names a title by TitleId and the PriceType to pay with.
/// </summary>
public class ReqBuyTitleMessage : Message
{
    public int TitleId { get; set; }

    public int PriceType { get; set; }
}
