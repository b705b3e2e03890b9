using System.Collections.Generic;

/// <summary>
/// The characters' equipment: tells the characters when a piece of equipment changes. Equipment
/// has no level gate: it is open once the game starts.
/// </summary>
public class EquipmentMgr : GameSystem
{
    public event Callback<int, Equipment, EquipmentAttributeType> OnEquipInfoChangedEvent;
    public event Callback<List<int>> OnCanUpgradeEquipChangedEvent;
    public event Callback<List<int>> OnCanBreachEquipChangedEvent;

    private List<int> _canUpgradeList = new List<int>();
    private List<int> _canBreachList = new List<int>();

    /// <summary>
    /// The characters one of whose pieces of equipment can be upgraded now; CanBreachList those
    /// that can break through.
    /// </summary>
    public List<int> CanUpgradeList
    {
        get { return _canUpgradeList; }
    }

    public List<int> CanBreachList
    {
        get { return _canBreachList; }
    }

    public bool IsStrengthenOpen
    {
        get { return GameManager.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.Equip); }
    }

    public override void OnStart(bool isInit)
    {
        GameManager.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Equip, true);
    }

    public bool IsCharacterCanUpgradeEquip(int charId)
    {
        return _canUpgradeList.Contains(charId);
    }

    public bool IsCharacterCanBreachEquip(int charId)
    {
        return _canBreachList.Contains(charId);
    }

    public bool IsOtherCharacterCanUpgradeEquip(int curCharId)
    {
        return _canUpgradeList.Count > 1 || _canUpgradeList.Count == 1 && _canUpgradeList[0] != curCharId;
    }

    public bool IsOtherCharacterCanBreachEquip(int curCharId)
    {
        return _canBreachList.Count > 1 || _canBreachList.Count == 1 && _canBreachList[0] != curCharId;
    }
}
