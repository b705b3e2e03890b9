using System.Collections.Generic;

/// <summary>
/// Another player as the server describes them. OfflineTime is -1 while the player is online.
/// </summary>
public class PlayerSyncInfo
{
    public string PlayerName { get; set; }
    public int VipLevel { get; set; }
    public int PlayerLevel { get; set; }
    public int Fighting { get; set; }
    public long OfflineTime { get; set; }
    public List<CharacterSyncInfo> Characters { get; set; }

    public void SetCharacterSyncInfo(List<CharacterSyncInfo> characters)
    {
        Characters = characters;
    }

    public List<CharacterSyncInfo> GetCharacterSyncInfo()
    {
        return Characters;
    }
}
