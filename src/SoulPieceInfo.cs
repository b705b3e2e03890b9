/// <summary>
/// 获得的角色: the character and the soul pieces it gave.
/// </summary>
public class SoulPieceInfo
{
    public int CharacterId { get; set; }
}
