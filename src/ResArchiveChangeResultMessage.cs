/// <summary>
/// The answer to ReqArchiveChangeMessage: Result 0 and the entry's new state, or a failure.
/// </summary>
public class ResArchiveChangeResultMessage : Message
{
    public int Result { get; set; }

    public int ArchiveId { get; set; }

    public int State { get; set; }
}
