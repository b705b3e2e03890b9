/// <summary>
/// One entry of an extended event, run by CampSpecialMgr. MainGroup is the event's CampTypeExtend
/// value.
/// </summary>
public class CampVoExtend : CampVo
{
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

    /// <summary>
    /// The sort key of the entry in its list.
    /// </summary>
    public string Condition { get; set; }

    /// <summary>
    /// Icon sprite of an exchange row.
    /// </summary>
    public string Ext1 { get; set; }

    /// <summary>
    /// Knife skin id shown with the entry, or empty; the character id of a character reward.
    /// </summary>
    public string Ext3 { get; set; }

    /// <summary>
    /// Title id shown with the entry, or empty; the character's stage of a character reward.
    /// </summary>
    public string Ext4 { get; set; }

    /// <summary>
    /// Top-up made towards the entry, in price units (100 = 1).
    /// </summary>
    public int Numerator { get; set; }

    public int TotalRewardTimes { get; set; }

    public int RewardedTimes { get; set; }

    /// <summary>
    /// Seconds until the event ends; -1 for no end.
    /// </summary>
    public float LeftTime { get; set; }
}
