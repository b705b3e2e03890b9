/// <summary>
/// 单个角色信息变化: ChangeType is a CharacterChangedType.
/// </summary>
public class ResCharacterInfoMessage : Message
{
    public CharacterInfos Info { get; set; }
    public int ChangeType { get; set; }
}
