/// <summary>
/// One archive entry as the server sends it. The flat list and the tabs of ArchiveMgr share the
/// same instances. CharacterId is the head (group) the entry is listed under; Progress counts
/// towards its ArchiveConfig condition; SpecialConditionId is the item of an item condition.
/// </summary>
public class ArchiveInfo
{
    public int ArchiveId { get; set; }

    /// <summary>
    /// An ArchiveStatus value.
    /// </summary>
    public int ArchiveState { get; set; }

    public int Progress { get; set; }

    public int CharacterId { get; set; }

    /// <summary>
    /// A MainArchiveTab value.
    /// </summary>
    public int TabId { get; set; }

    /// <summary>
    /// An ArchiveConditionType value.
    /// </summary>
    public int ConditionType { get; set; }

    public int SpecialConditionId { get; set; }
}
