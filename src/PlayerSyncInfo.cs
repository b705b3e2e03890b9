using System.Collections.Generic;

/// <summary>
/// 其他玩家的信息(服务器数据)
/// </summary>
public class PlayerSyncInfo
{
    public string PlayerName { get; set; }
    public int PlayerLevel { get; set; }
    public int VipLevel { get; set; }
    /// <summary>
    /// 战斗力
    /// </summary>
    public int Fighting { get; set; }
    /// <summary>
    /// 离线时间, -1 while the player is online.
    /// </summary>
    public long OfflineTime { get; set; }
    public List<CharacterSyncInfo> CharacterSyncInfos { get; set; }

    public PlayerSyncInfo()
    {
        CharacterSyncInfos = new List<CharacterSyncInfo>();
    }

    public List<CharacterSyncInfo> GetCharacterSyncInfo()
    {
        return CharacterSyncInfos;
    }

    public void SetCharacterSyncInfo(List<CharacterSyncInfo> characterSyncInfos)
    {
        CharacterSyncInfos = characterSyncInfos;
    }
}
