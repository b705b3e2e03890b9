/// <summary>
/// 其他玩家的角色信息(服务器数据)
/// </summary>
public class CharacterSyncInfo
{
    /// <summary>
    /// Auto-properties with public setters: the class only holds values and runs no checks.
    /// </summary>
    public int CharacterId { get; set; }
    public int StageLevel { get; set; }
    public int GrowthLevel { get; set; }
}
