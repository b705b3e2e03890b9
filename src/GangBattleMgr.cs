using System.Collections.Generic;

/// <summary>
/// 帮派战管理器: the opponents of the current gang battle and the soul resonances the gang battle
/// fights with.
/// </summary>
public class GangBattleMgr : GameSystem
{
    public event Callback OpponentListChangedEvent;

    private List<ArenaOpponentInfo> _opponentInfos = new List<ArenaOpponentInfo>();
    private List<int> _soulResonanceIds = new List<int>();

    public List<ArenaOpponentInfo> OpponentInfos
    {
        get { return _opponentInfos; }
    }

    public List<int> SoulResonanceIds
    {
        get { return _soulResonanceIds; }
    }

    public override void OnLogout()
    {
        _opponentInfos.Clear();
        _soulResonanceIds.Clear();
    }
}
