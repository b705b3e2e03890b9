/// <summary>
/// The characters' equipment: tells the characters when a piece of equipment changes.
/// </summary>
public class EquipmentMgr : GameSystem
{
    public event Callback<int, Equipment, EquipmentAttributeType> OnEquipInfoChangedEvent;
}
