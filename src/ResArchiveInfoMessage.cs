/// <summary>
/// One archive entry whose state or progress changed.
/// </summary>
public class ResArchiveInfoMessage : Message
{
    public ArchiveInfo ArchiveInfo { get; set; }
}
