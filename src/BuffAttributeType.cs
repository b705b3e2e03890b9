/// <summary>
/// The attribute an AttributeOffset changes.
/// </summary>
public enum BuffAttributeType
{
    None = 0,
    Hp = 1,
    Atk = 2,
    Def = 3,
    Crit = 4,
}
