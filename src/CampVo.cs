using System.Collections.Generic;

/// <summary>
/// One entry of an event ("camp"). MainGroup is the event's CampType value; entries of one
/// MainGroup are split into sub tabs by SubGroup, each shown by a sub panel of SubPanelType.
/// SystemKey and SystemParam carry the setting of a one-off event, e.g. the discount of one
/// lottery type.
/// </summary>
public class CampVo
{
    public int Id { get; set; }

    public int MainGroup { get; set; }

    public int SubGroup { get; set; }

    public string Name { get; set; }

    public CampEntranceType EntranceType { get; set; }

    public CampSubPanelType SubPanelType { get; set; }

    public CampRewardState RewardState { get; set; }

    public int SystemKey { get; set; }

    public int SystemParam { get; set; }

    public string Describe { get; set; }

    /// <summary>
    /// The event's start and end (seconds since 1970); a start of 0 means no time window.
    /// </summary>
    public int StartTime { get; set; }

    public int OverTime { get; set; }

    /// <summary>
    /// Exchanges left; negative for no limit.
    /// </summary>
    public int LeftRewardTimes { get; set; }

    public List<TextTargetSystem> TargetSystem { get; set; }

    /// <summary>
    /// What an exchange costs.
    /// </summary>
    public List<CampBaseReward> NeedItemList { get; set; }

    public List<CampBaseReward> RewardItemList { get; set; }

    public List<CampBaseReward> GetNeedItemList()
    {
        return NeedItemList;
    }

    public List<CampBaseReward> GetRewardItemList()
    {
        return RewardItemList;
    }
}
