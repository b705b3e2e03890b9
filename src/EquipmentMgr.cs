/// <summary>
/// The characters' equipment: tells the characters when a piece of equipment changes. Equipment
/// has no level gate: it is open once the game starts.
/// </summary>
public class EquipmentMgr : GameSystem
{
    public event Callback<int, Equipment, EquipmentAttributeType> OnEquipInfoChangedEvent;

    public override void OnStart(bool isInit)
    {
        GameManager.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Equip, true);
    }
}
