using UnityEngine;

[System.Serializable]
public class GlobalSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private string _gameVersion;
    [SerializeField]
    private AttributeFightAbilityFactor _fightAbilityFactor;
    [SerializeField]
    private int[] _itemFrameResourceType;
    [SerializeField]
    private int[] _playerLevelRange;

    public int ConfigID
    {
        get { return _configID; }
    }

    public string GameVersion
    {
        get { return _gameVersion; }
    }

    /// <summary>
    /// The player-level bounds of the loading-tips bands, ascending.
    /// </summary>
    public int[] PlayerLevelRange
    {
        get { return _playerLevelRange; }
    }

    public AttributeFightAbilityFactor FightAbilityFactor
    {
        get { return _fightAbilityFactor; }
    }

    /// <summary>
    /// Frame resource type for an item type, indexed by the item type; 0 for a type the table does
    /// not list.
    /// </summary>
    public int GetItemFrameResourceType(int itemType)
    {
        if (itemType < 0 || itemType >= _itemFrameResourceType.Length)
        {
            return 0;
        }
        return _itemFrameResourceType[itemType];
    }
}
