/*
 * Holds the character list; GetCharacterList hands back the same list object, not a copy.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的角色列表(登录进入游戏时下发)
/// </summary>
public class ResCharacterListMessage : Message
{
    public List<CharacterInfos> CharacterList { get; set; }

    public List<CharacterInfos> GetCharacterList()
    {
        return CharacterList;
    }
}
