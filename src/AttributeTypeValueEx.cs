/// <summary>
/// 带等级成长的属性值: value + growth * (level - 1), type is a CharacterAttributes.TYPE_* value.
/// </summary>
[System.Serializable]
public struct AttributeTypeValueEx
{
    public int type;
    public float value;
    public float growth;
}
