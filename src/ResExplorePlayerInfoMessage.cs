/*
 * Holds one server snapshot of an explore run as plain properties; the Get methods hand back the
 * same list objects the properties hold, so a caller that edits a returned list edits the message
 * itself.
 */
using System.Collections.Generic;

/// <summary>
/// The player's explore run: current level, explored levels, team and boss hp, buffs. The int
/// flags are 0/1; IsOpenBossCase 0 means the boss case is open.
/// </summary>
public class ResExplorePlayerInfoMessage : Message
{
    public int LevelId { get; set; }
    public int EventEffectId { get; set; }
    public int IsOpenBossCase { get; set; }
    public int SkipTimes { get; set; }
    public int IsFirstFinishLevel { get; set; }
    public int IsLastLevelFinish { get; set; }
    public List<int> ExploredList { get; set; }
    /// <summary>
    /// FightList and BossList use the same hp bean, one for the player's team and one for the boss
    /// side.
    /// </summary>
    public List<CharcaterLeftHpBean> FightList { get; set; }
    public List<BuffTipBean> BuffTipList { get; set; }
    public List<LevelEventInfo> ExperLevelList { get; set; }
    public List<int> BuffLevelList { get; set; }
    public List<CharcaterLeftHpBean> BossList { get; set; }
    public string BossName { get; set; }
    public int BossLevel { get; set; }

    /// <summary>
    /// No constructor fills these lists, so each getter returns null until the list property has
    /// been set.
    /// </summary>
    public List<int> GetExploredList()
    {
        return ExploredList;
    }

    public List<CharcaterLeftHpBean> GetFightList()
    {
        return FightList;
    }

    public List<BuffTipBean> GetBuffTipList()
    {
        return BuffTipList;
    }

    public List<LevelEventInfo> GetExperLevelList()
    {
        return ExperLevelList;
    }

    public List<int> GetBuffLevelList()
    {
        return BuffLevelList;
    }

    public List<CharcaterLeftHpBean> GetBossList()
    {
        return BossList;
    }
}
