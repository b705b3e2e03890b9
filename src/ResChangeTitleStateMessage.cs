/// <summary>
/// Result 0 is success. LastId is the title worn before (0 for none), OldState the state TitleId
/// had before the change.
/// </summary>
public class ResChangeTitleStateMessage : Message
{
    public int Result { get; set; }

    public int TitleId { get; set; }

    public int State { get; set; }

    public int OldState { get; set; }

    public int LastId { get; set; }
}
