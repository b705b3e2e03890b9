/// <summary>
/// 添加好友或黑名单的结果: Type is a RelationshipType, Result an AddRelationshipResult.
/// </summary>
public class ResAddRelationshipMessage : Message
{
    public int Type { get; set; }
    public long PlayerId { get; set; }
    public int Result { get; set; }
}
