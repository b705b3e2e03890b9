/*
 * Holds another player's server data; MainSceneMgr reads the characters through
 * GetCharacterSyncInfo, skips a player whose list is null or empty, and shows the first character.
 */
using System.Collections.Generic;

/// <summary>
/// Another player as the server describes them. OfflineTime is -1 while the player is online.
/// </summary>
public class PlayerSyncInfo
{
    public long PlayerId { get; set; }
    public string PlayerName { get; set; }
    public int VipLevel { get; set; }
    public int PlayerLevel { get; set; }
    public int Fighting { get; set; }
    public long OfflineTime { get; set; }
    public int SoulPressStage { get; set; }
    public int KnifeId { get; set; }
    public int PetId { get; set; }
    public int TitleId { get; set; }
    public int TitleLevel { get; set; }
    public List<CharacterSyncInfo> Characters { get; set; }

    public void SetCharacterSyncInfo(List<CharacterSyncInfo> characters)
    {
        Characters = characters;
    }

    /// <summary>
    /// Returns the stored list itself, so changes made through it reach Characters.
    /// </summary>
    public List<CharacterSyncInfo> GetCharacterSyncInfo()
    {
        return Characters;
    }
}
