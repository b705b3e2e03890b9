/// <summary>
/// Holds one buff attribute type and its float amount; the parameterless constructor leaves both at
/// their defaults.
/// </summary>
public class AttributeOffset
{
    public BuffAttributeType type;
    public float value;

    public AttributeOffset(BuffAttributeType type, float value)
    {
        this.type = type;
        this.value = value;
    }

    public AttributeOffset()
    {
    }
}
