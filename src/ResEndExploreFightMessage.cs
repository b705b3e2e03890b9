/// <summary>
/// End of an explore fight; Result 0 means won.
/// </summary>
public class ResEndExploreFightMessage : Message
{
    public int Result { get; set; }
}
