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
}
