using System.Collections.Generic;

/// <summary>
/// 魂能: the soul abilities of the player's characters.
/// </summary>
public class SoulAbilityMgr : GameSystem
{
    public event Callback OnCanUpgradeStateChangedEvent;

    private List<int> _canUpgradeSoulAbilityList = new List<int>();
    private List<int> _canUpgradeGlobalSoulAbilityList = new List<int>();

    /// <summary>
    /// The characters one of whose abilities can be upgraded now.
    /// </summary>
    public List<int> CanUpgradeSoulAbilityList
    {
        get { return _canUpgradeSoulAbilityList; }
    }

    public bool IsSoulAbilityOpen
    {
        get { return GameManager.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.SoulAbility); }
    }

    public bool IsCharacterHasCanUpgradeSoulAbility(int charId)
    {
        return _canUpgradeSoulAbilityList.Contains(charId);
    }

    public bool IsCharacterHasCanUpgradeGlobalSoulAbility(int charId)
    {
        return _canUpgradeGlobalSoulAbilityList.Contains(charId);
    }

    public bool IsOtherCharacterCanUpgradeSoulAbility(int curCharId)
    {
        return _canUpgradeSoulAbilityList.Count > 1 || _canUpgradeSoulAbilityList.Count == 1 && _canUpgradeSoulAbilityList[0] != curCharId;
    }

    /// <summary>
    /// The support ability of the character's config; null for an unknown character.
    /// </summary>
    public static SoulAbilityConfig GetCharacterAssistSoulAbility(int charId)
    {
        ConfigManager configMgr = ConfigManager.Instance;
        CharacterConfig charConfig = configMgr.Character.GetConfigById(charId);
        if (charConfig == null)
        {
            return null;
        }
        return configMgr.SoulAbility.GetConfigById(charConfig.SupportAbilityId);
    }

    /// <summary>
    /// Pet abilities are passive skills, so their text is the passive skill's description.
    /// </summary>
    public static string GetPetSoulAbilityDesc(int skillId, int level)
    {
        return Singleton<PassiveSkillManager>.Instance.GetPassiveSkillDesc(skillId, level);
    }

    /// <summary>
    /// An ability the character has not learned comes back at level 0; an unknown character gives
    /// null.
    /// </summary>
    public SoulAbilityInfo GetSoulAbilityInfo(int charId, int abilityId)
    {
        Character character = GameManager.Instance.MainPlayer.GetCharacterById(charId);
        if (character == null)
        {
            return null;
        }

        var list = character.SoulAbilityList;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].Id == abilityId)
            {
                return list[i];
            }
        }

        SoulAbilityInfo info = new SoulAbilityInfo();
        info.Id = abilityId;
        return info;
    }
}
