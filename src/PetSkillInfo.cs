/// <summary>
/// One pet skill as sent by the server; PetMgr copies it into a PetLocalSkillInfo.
/// State: 0 locked, 1 can be equipped, 2 equipped.
/// </summary>
public class PetSkillInfo
{
    public int SkillId { get; set; }
    public int State { get; set; }
    public int ActivateLevel { get; set; }
    public int UpdateLevel { get; set; }
    public int SkillLevel { get; set; }
}
