/*
 * Holds a gang applicant's info and characters. The constructor makes Characters an empty list,
 * and GetCharacters returns that same list.
 */
using System.Collections.Generic;

/// <summary>
/// 申请者信息和角色列表(服务器数据)
/// </summary>
public class ApplyerDetailInfo
{
    public GangApplyerInfo ApplyerInfo { get; set; }
    public List<CharacterSyncInfo> Characters { get; set; }

    public ApplyerDetailInfo()
    {
        Characters = new List<CharacterSyncInfo>();
    }

    public List<CharacterSyncInfo> GetCharacters()
    {
        return Characters;
    }
}
