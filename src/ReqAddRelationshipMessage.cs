/// <summary>
/// 添加好友或黑名单: Type is a RelationshipType.
/// </summary>
public class ReqAddRelationshipMessage : Message
{
    public int Type { get; set; }
    public long PlayerId { get; set; }
}
