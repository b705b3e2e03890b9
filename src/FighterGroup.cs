using System.Collections.Generic;

/// <summary>
/// One side of a battle as the prepare screen shows it: the fighters, the owner's level and name,
/// the soul skeleton stage and the soul resonances taken along.
/// </summary>
public class FighterGroup
{
    private FighterGroupType _groupType;
    private List<FighterMin> _fighterList = new List<FighterMin>();
    private List<SoulResonanceInfo> _soulResonanceList = new List<SoulResonanceInfo>();
    private int _groupLevel;
    private string _groupName = string.Empty;
    private int _soulSkeletonStage;

    public FighterGroup(FighterGroupType groupType)
    {
        _groupType = groupType;
    }

    public FighterGroupType GroupType
    {
        get { return _groupType; }
    }

    public List<FighterMin> FighterList
    {
        get { return _fighterList; }
    }

    public int GroupLevel
    {
        get { return _groupLevel; }
    }

    public string GroupName
    {
        get { return _groupName; }
    }

    public int SoulSkeletonStage
    {
        get { return _soulSkeletonStage; }
    }

    /// <summary>
    /// Id of the first fighter, the only one in a single-fighter battle; 0 for an empty group.
    /// </summary>
    public int FighterId
    {
        get { return _fighterList.Count > 0 ? _fighterList[0].Id : 0; }
    }

    /// <summary>
    /// The line-up's power: its fighters' together.
    /// </summary>
    public float GetFighterPower()
    {
        float power = 0;
        for (int i = 0; i < _fighterList.Count; ++i)
        {
            power += _fighterList[i].FightPower;
        }
        return power;
    }

    public void Clear()
    {
        _fighterList.Clear();
        _soulResonanceList.Clear();
        _groupLevel = 0;
        _groupName = string.Empty;
        _soulSkeletonStage = 0;
    }

    // 单个战斗单位：复制fighter，列表只保留这一个
    public void SetFigherInfo(FighterMin fighter, int level)
    {
        SetFigherInfo(fighter, string.Empty, level);
    }

    public void SetFigherInfo(FighterMin fighter, string name, int level)
    {
        if (_fighterList.Count > 1)
        {
            _fighterList.RemoveRange(1, _fighterList.Count - 1);
        }
        if (_fighterList.Count == 0)
        {
            _fighterList.Add(new FighterMin());
        }
        _fighterList[0].Set(fighter);
        _groupLevel = level;
        _groupName = name;
    }

    // 多个战斗单位：FighterList由调用者填好
    public void SetFigherInfo(int level, string name, int soulSkeletonStage = 0)
    {
        _groupLevel = level;
        _groupName = name;
        _soulSkeletonStage = soulSkeletonStage;
    }

    public void ClearSoulResonanceList()
    {
        _soulResonanceList.Clear();
    }

    /// <summary>
    /// A null resonance (one the player has not unlocked) is not added.
    /// </summary>
    public void AddSoulResonace(SoulResonanceInfo soulResonance)
    {
        if (soulResonance == null)
        {
            return;
        }
        _soulResonanceList.Add(soulResonance);
    }

    /// <summary>
    /// Copies src into this group, fighters included, so later changes to src do not show here.
    /// </summary>
    public void DeepClone(FighterGroup src)
    {
        _fighterList.Clear();
        for (int i = 0; i < src._fighterList.Count; ++i)
        {
            FighterMin fighter = new FighterMin();
            fighter.Set(src._fighterList[i]);
            _fighterList.Add(fighter);
        }
        _soulResonanceList.Clear();
        _soulResonanceList.AddRange(src._soulResonanceList);
        _groupLevel = src._groupLevel;
        _groupName = src._groupName;
        _soulSkeletonStage = src._soulSkeletonStage;
    }
}
