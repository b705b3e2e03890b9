/// <summary>
/// Reply to ReqStartExploreFightMessage; Result 0 means the fight may start.
/// </summary>
public class ResStartExploreFightMessage : Message
{
    public int Result { get; set; }
}
