/// <summary>
/// The start of a try: a StartGangActivityResult, the activity's new state, and who is in the
/// fight when another player is.
/// </summary>
public class ResStartGangActivityMessage : Message
{
    public int Result { get; set; }

    public ActivityInfo Info { get; set; }

    public string PlayerName { get; set; }
}
