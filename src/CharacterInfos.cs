/*
 * Server data of one character: unlock, stage, growth, and lists of skills, equipment, soul
 * abilities and training buffs.
 */
using System.Collections.Generic;

/// <summary>
/// 角色信息(服务器数据)
/// </summary>
public class CharacterInfos
{
    public int CharId { get; set; }
    public bool IsUnlock { get; set; }
    /// <summary>
    /// 修为
    /// </summary>
    public int StageLevel { get; set; }
    /// <summary>
    /// 突破等级
    /// </summary>
    public int GrowthLevel { get; set; }
    public int StaticBloodId { get; set; }
    public int HogyoKuPowerId { get; set; }
    public List<SkillInfo> SkillInfos { get; set; }
    public List<EquipInfo> EquipInfos { get; set; }
    public List<SoulAbilityInfo> SoulAbilityInfos { get; set; }
    public List<SpecialTrainingBuffInfo> SpecialTrainingBuffInfos { get; set; }

    /// <summary>
    /// Every list starts empty, so the getters return an empty list rather than null unless a null
    /// is set.
    /// </summary>
    public CharacterInfos()
    {
        SkillInfos = new List<SkillInfo>();
        EquipInfos = new List<EquipInfo>();
        SoulAbilityInfos = new List<SoulAbilityInfo>();
        SpecialTrainingBuffInfos = new List<SpecialTrainingBuffInfo>();
    }

    public List<SkillInfo> GetSkillInfo()
    {
        return SkillInfos;
    }

    public void SetSkillInfo(List<SkillInfo> skillInfos)
    {
        // Keeps the caller's list itself, so later changes made through either reference show in
        // both places.
        SkillInfos = skillInfos;
    }

    public List<EquipInfo> GetEquipInfo()
    {
        // Returns the live list, and changes to it change this object.
        return EquipInfos;
    }

    public List<SoulAbilityInfo> GetSoulAbilityInfos()
    {
        return SoulAbilityInfos;
    }

    public List<SpecialTrainingBuffInfo> GetSpecialTrainingBuffInfos()
    {
        return SpecialTrainingBuffInfos;
    }
}
