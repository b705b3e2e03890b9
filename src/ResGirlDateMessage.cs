/// <summary>
/// The girl after a date.
/// </summary>
public class ResGirlDateMessage : Message
{
    public GirlInfo Girl { get; set; }
}
