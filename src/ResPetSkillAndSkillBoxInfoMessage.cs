using System.Collections.Generic;

/// <summary>
/// The pet's skills and skill boxes, always the same count in the same order.
/// </summary>
public class ResPetSkillAndSkillBoxInfoMessage : Message
{
    public List<PetSkillInfo> SkillInfo { get; set; }
    public List<SkiiBoxInfo> SkillBox { get; set; }

    public List<PetSkillInfo> GetSkillInfo()
    {
        return SkillInfo;
    }

    public List<SkiiBoxInfo> GetSkillBox()
    {
        return SkillBox;
    }
}
