/// <summary>
/// Reply to ReqUpGradeMessage; Result 0 means the character's BengYu is now HogykuPowerId.
/// </summary>
public class ResUpGradeResultMessage : Message
{
    public int Result { get; set; }
    public int ChracterId { get; set; }
    public int HogykuPowerId { get; set; }
}
