/// <summary>
/// Activates one archive entry; answered with ResArchiveChangeResultMessage.
/// </summary>
public class ReqArchiveChangeMessage : Message
{
    public int ArchiveId { get; set; }
}
