/// <summary>
/// A story level won, by difficulty id; answered with ResLevelRecordMessage.
/// </summary>
public class ReqLevelResultMessage : Message
{
    public int DifficultId { get; set; }
}
