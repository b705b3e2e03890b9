/// <summary>
/// One girl after a meet, a new dress or a dress change.
/// </summary>
public class ResGirlSingleInfoMessage : Message
{
    public GirlInfo Girl { get; set; }
}
