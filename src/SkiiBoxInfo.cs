/// <summary>
/// One pet skill box as sent by the server; PetMgr copies it into a SkilBoxInfo. IsActive and
/// IsEquipment are 0/1.
/// </summary>
public class SkiiBoxInfo
{
    public int BoxId { get; set; }
    public int IsActive { get; set; }
    public int IsEquipment { get; set; }
    public int SkillId { get; set; }
    public int NeedLevel { get; set; }
    public int SkillLevel { get; set; }
}
