/// <summary>
/// 属性值: type is an AttributeType (CharacterAttributes' TYPE_* values).
/// </summary>
[System.Serializable]
public struct AttributeTypeValue
{
    public int type;
    public float value;
}
