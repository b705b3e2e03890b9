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
}
