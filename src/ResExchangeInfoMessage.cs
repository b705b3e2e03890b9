/// <summary>
/// How many gold and energy exchanges the player made today.
/// </summary>
public class ResExchangeInfoMessage : Message
{
    public int GoldTimes { get; set; }

    public int PowerTimes { get; set; }
}
