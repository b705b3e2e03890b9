/// <summary>
/// 角色在玩法中的附加状态(是否已上阵, 剩余血量比例)
/// </summary>
public class CharacterExtra
{
    public int charId;
    public bool isUsed;
    public float hp;
    public CharacterExtraState state;
}
