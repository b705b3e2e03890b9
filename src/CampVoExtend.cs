using System.Collections.Generic;

/// <summary>
/// One entry of an extended event, run by CampSpecialMgr. MainGroup is the event's CampTypeExtend
/// value; entries of one MainGroup are split into sub tabs by SubGroup, each shown by a sub panel
/// of SubPanelType.
/// </summary>
public class CampVoExtend
{
    public int Id { get; set; }

    public int MainGroup { get; set; }

    public int SubGroup { get; set; }

    public string Name { get; set; }

    public CampEntranceType EntranceType { get; set; }

    public CampSubPanelType SubPanelType { get; set; }

    public CampRewardState RewardState { get; set; }

    /// <summary>
    /// The same state under the name the consecutive top-up list reads.
    /// </summary>
    public CampRewardState CampRewardState
    {
        get { return RewardState; }
    }

    public CampTypeExtend Type
    {
        get { return (CampTypeExtend)MainGroup; }
    }

    public CampSubPanelType CampSubPanelType
    {
        get { return SubPanelType; }
    }

    public string Describe { get; set; }

    /// <summary>
    /// The sort key of the entry in its list.
    /// </summary>
    public string Condition { get; set; }

    /// <summary>
    /// Knife skin id shown with the entry, or empty.
    /// </summary>
    public string Ext3 { get; set; }

    /// <summary>
    /// Title id shown with the entry, or empty.
    /// </summary>
    public string Ext4 { get; set; }

    /// <summary>
    /// Seconds until the event ends; -1 for no end.
    /// </summary>
    public float LeftTime { get; set; }

    public List<TextTargetSystem> TargetSystem { get; set; }

    public List<CampBaseReward> RewardItemList { get; set; }

    public List<CampBaseReward> GetRewardItemList()
    {
        return RewardItemList;
    }
}
