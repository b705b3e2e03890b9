/// <summary>
/// 移除好友或黑名单: Type is a RelationshipType, Result a RemoveRelationshipResult.
/// </summary>
public class ResRemoveRelationshipMessage : Message
{
    public int Type { get; set; }
    public long PlayerId { get; set; }
    public int Result { get; set; }
}
