/// <summary>
/// 玩家属性变化: AttributeType is a PlayerAttributeType, Value the new value.
/// </summary>
public class ResPlayerAttributeChangeMessage : Message
{
    public int AttributeType { get; set; }
    public int Value { get; set; }
}
