using System.Collections.Generic;

/// <summary>
/// The players who asked to join the gang, by player id.
/// </summary>
public class GangApplyerMgr
{
    private Dictionary<long, ApplyerDetail> _applyerDict = new Dictionary<long, ApplyerDetail>();

    /// <summary>
    /// Null for a player who has not applied.
    /// </summary>
    public ApplyerDetail GetApplyerDetail(long playerId)
    {
        ApplyerDetail detail;
        _applyerDict.TryGetValue(playerId, out detail);
        return detail;
    }

    public void Clear()
    {
        _applyerDict.Clear();
    }
}
