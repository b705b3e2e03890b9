/*
 * Builds and shows an end-of-battle damage summary for both teams. When the battle manager reports
 * the end of a battle, OnBattleFinished fills three per-character slots for each side and a
 * separate soul-press entry for each side. It then works out each team's total damage, but only if
 * the config for the current battle system type has ShowDamage equal to 1. These results stay in
 * fields until the attached OpenClosePanel starts opening. At that point UpdateActorInfo pushes
 * them into the bound DamageStatisticsItem widgets and team labels, so the battle-finished event
 * must come before the panel opens for the figures to be current.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(OpenClosePanel))]
public class DamageStatisticsPanel : MonoBehaviour
{
    /// <summary>
    /// The numeric values are used directly as indexes into the injury config array in
    /// GetInjuryDescription, so their order must match that array.
    /// </summary>
    public enum DamageType
    {
        NoInjury = 0,
        Injury = 1,
        SeriousInjury = 2,
        Dead = 3,
    }

    /// <summary>
    /// Soul-press damage for one side. It is kept apart from the per-character slots and is added
    /// into that side's team total in InitDamageData.
    /// </summary>
    public struct SoulPressDamageInfo
    {
        /// <summary>
        /// Assigned in InitDamageData by comparing the two sides' soulPressStage: the lower stage
        /// gets Repressed, the higher gets Suppress, and equal stages give both sides Equally.
        /// </summary>
        public enum SoulPressState
        {
            Repressed=0,
            Equally=1,
            Suppress=2,

        }
        public int soulPressStage;
        public SoulPressState state;

        public float damage;

        /// <summary>
        /// Must run before each rebuild, because UpdateDamageList adds to damage with += rather
        /// than assigning it.
        /// </summary>
        public void Clear()
        {
            soulPressStage = 0;
            state = SoulPressState.Repressed;
            damage = 0;
        }
    }

    /// <summary>
    /// One character slot in the summary. An all-default value stands for a slot that no fighter
    /// filled.
    /// </summary>
    public struct DamageInfo
    {
        public int charId;
        public int charStage;
        public int charGrowthLevel;
        public int charLevel;
        public float damage;
        public float liveTime;
        public int injuryDescription;
        public bool isLive;
    }

    /// <summary>
    /// Number of slots per side, which is also the length Awake expects for playerList and
    /// enemyList.
    /// </summary>
    private const int MAX_CHARACTER_COUNT = 3;

    public UILabel labelPlayerName;
    public UILabel labelEnemyName;
    public GameObject playerWin;
    public GameObject enemyWin;
    public DamageStatisticsItem[] playerList;
    public DamageStatisticsItem[] enemyList;

    public DamageStatisticsItem playerSoulPressDamage;
    public DamageStatisticsItem enemySoulPressDamage;

    private SoulPressDamageInfo _playerSoulPressDamageInfo;
    private SoulPressDamageInfo _enemySoulPressDamageInfo;

    private List<DamageInfo> _playerDamageList = new List<DamageInfo>();
    private List<DamageInfo> _enemyDamageList = new List<DamageInfo>();

    /// <summary>
    /// Sum of the slot damages plus the soul-press damage. Every item on that side receives it
    /// alongside its own figures.
    /// </summary>
    private float _playerGroupDamage;
    private float _enemyGroupDamage;

    private OpenClosePanel _openClosePanel;

    private void Awake()
    {
        // A missing binding is only logged, and only in debug builds. Awake still goes on to
        // subscribe and build the slot lists.
        if (labelPlayerName == null || labelEnemyName == null || playerWin == null || enemyWin == null 
            || playerList.Length != MAX_CHARACTER_COUNT ||enemyList.Length != MAX_CHARACTER_COUNT 
            || playerSoulPressDamage == null || enemySoulPressDamage == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("DamageStatisticsPanel component not bind!");
            }
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        // The display is refreshed each time the panel starts to open, not when the data changes.
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;

        // The data is computed when the battle ends; OnDestroy removes this handler.
        Singleton<GameManager>.Instance.Battle.OnBattleFinishedEvent += OnBattleFinished;

        // Gives both lists exactly three entries, so that the index-based access in
        // UpdateActorInfo and UpdateDamageList stays in range before any battle has finished.
        InitDamageList();
    }

    private void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
        }

        GameManager g = Singleton<GameManager>.Instance;
        if (g != null)
        {
            g.Battle.OnBattleFinishedEvent -= OnBattleFinished;
        }
    }

    private void InitDamageList()
    {
        for (int i = 0; i < MAX_CHARACTER_COUNT; i++)
        {
            // DamageInfo is a struct, so adding it to both lists stores two separate copies.
            DamageInfo damageInfo = new DamageInfo();
            _playerDamageList.Add(damageInfo);
            _enemyDamageList.Add(damageInfo);
        }
    }

    private void OnPanelOpenStart(object param)
    {
        UpdateActorInfo();
    }

    private void UpdateActorInfo()
    {
        // Shows whatever slots OnBattleFinished last produced. If ShowDamage was not 1, that is
        // the earlier battle's data or the empty initial slots.
        BattleMgr mgr = Singleton<GameManager>.Instance.Battle;
        bool isSuccess = mgr.IsBattleSuccess;

        playerWin.SetActive(isSuccess);
        enemyWin.SetActive(!isSuccess);

        for (int i = 0; i < playerList.Length; i++)
        {
            // The third argument is true for the winning side: isSuccess for the player and its
            // negation for the enemy.
            playerList[i].SetCharacterInfo(_playerDamageList[i], _playerGroupDamage, isSuccess);
        }

        for (int i = 0; i < enemyList.Length; i++)
        {
            enemyList[i].SetCharacterInfo(_enemyDamageList[i], _enemyGroupDamage, !isSuccess);
        }

        // The soul-press rows are hidden in Explore battles, but their SetCharacterInfo calls
        // below still run.
        playerSoulPressDamage.gameObject.SetActive(mgr.CurBattleSystemType != BattleSystemType.Explore);
        enemySoulPressDamage.gameObject.SetActive(mgr.CurBattleSystemType != BattleSystemType.Explore);

        playerSoulPressDamage.SetCharacterInfo(_playerSoulPressDamageInfo, _playerGroupDamage);
        enemySoulPressDamage.SetCharacterInfo(_enemySoulPressDamageInfo, _enemyGroupDamage);

        UpdateTeamName();
    }

    private void OnBattleFinished(bool isSuccess)
    {
        BattleSystemType type = Singleton<GameManager>.Instance.Battle.CurBattleSystemType;
        SystemGlobalConfig config = Singleton<ConfigManager>.Instance.SystemGlobalConfig.GetConfigById((int)type);
        // Damage data is rebuilt only for battle system types whose config has ShowDamage set to
        // 1.
        if (config.ShowDamage == 1)
        {
            InitDamageData();
        }
    }
    private void InitDamageData()
    {
        // Clearing comes first because both UpdateDamageList calls add into both sides' soul-press
        // damage.
        _playerSoulPressDamageInfo.Clear();
        _enemySoulPressDamageInfo.Clear();

        // Each call writes the stage of its own side. Both calls must finish before the comparison
        // below and the totals, which read both sides.
        UpdateDamageList(Camp.Player);
        UpdateDamageList(Camp.Enemy);

        if (Global.LOG)
            Debug.Log(string.Format("自身灵压阶级{0} 输出灵压伤害:{1} ",_playerSoulPressDamageInfo.soulPressStage,_playerSoulPressDamageInfo.damage));
        if (Global.LOG)
            Debug.Log(string.Format("敌人灵压阶级:{0} 输出灵压伤害 :{1}", _enemySoulPressDamageInfo.soulPressStage, _enemySoulPressDamageInfo.damage));

        // Example: player stage 2 and enemy stage 3 fall into the middle branch, so the player
        // becomes Repressed and the enemy Suppress.
        if (_playerSoulPressDamageInfo.soulPressStage == _enemySoulPressDamageInfo.soulPressStage)
        {
            _playerSoulPressDamageInfo.state = SoulPressDamageInfo.SoulPressState.Equally;
            _enemySoulPressDamageInfo.state = SoulPressDamageInfo.SoulPressState.Equally;
        }
        else if (_playerSoulPressDamageInfo.soulPressStage < _enemySoulPressDamageInfo.soulPressStage)
        {
            _playerSoulPressDamageInfo.state = SoulPressDamageInfo.SoulPressState.Repressed;
            _enemySoulPressDamageInfo.state = SoulPressDamageInfo.SoulPressState.Suppress;
        }
        else
        {
            _playerSoulPressDamageInfo.state = SoulPressDamageInfo.SoulPressState.Suppress;
            _enemySoulPressDamageInfo.state = SoulPressDamageInfo.SoulPressState.Repressed;
        }

        // Example: slot damages 100, 50 and 0 plus soul-press damage 30 give a player group damage
        // of 180.
        _playerGroupDamage = CalculateGroupDamage(_playerDamageList)+_playerSoulPressDamageInfo.damage;
        _enemyGroupDamage = CalculateGroupDamage(_enemyDamageList)+_enemySoulPressDamageInfo.damage;
    }

    private void UpdateDamageList(Camp camp)
    {
        BattlePrepareMgr battlePrepareMgr = Singleton<GameManager>.Instance.BattlePrepareMgr;
        FighterGroup fighterGroup = null;
        List<DamageInfo> damageInfoList = null;
        if (camp == Camp.Player)
        {
            fighterGroup = battlePrepareMgr.SelfGroup;
            damageInfoList = _playerDamageList;
        }
        else
        {
            fighterGroup = battlePrepareMgr.EnemyGroup;
            damageInfoList = _enemyDamageList;
        }
        float damageOnSelf = 0;
        float damageOnEnemy = 0;
        int soulPressStage =0;
        // Fighter i is written into slot i. The fighter list must therefore hold no more than
        // MAX_CHARACTER_COUNT entries.
        List<FighterMin> list = fighterGroup.FighterList;
        // Slots are emptied first, so a slot that no fighter fills in this battle keeps nothing of
        // an earlier one.
        for (int i = 0; i < damageInfoList.Count; ++i)
        {
            damageInfoList[i] = new DamageInfo();
        }
        for (int i = 0, count = list.Count; i < count; ++i)
        {
            FighterMin min = list[i];
            DamageInfo dInfo = damageInfoList[i];
            dInfo.charId = min.Id;
            dInfo.charLevel = fighterGroup.GroupLevel;
            dInfo.charStage = min.Stage;
            dInfo.charGrowthLevel = min.GrowthLevel;

            // Player fighters are looked up in the player statistics and enemy fighters in the
            // boss statistics. A null result still gets the Dead injury description.
            ActorStatistics sta = GetActorStatistics(camp, min.Id);
            dInfo.injuryDescription = GetInjuryDescription(sta);
            if (sta == null)
            {
                dInfo.damage = 0;
                dInfo.liveTime = 0;
                dInfo.isLive = false;
                // soulPressStage is overwritten for every fighter, so the side's stage ends up
                // being that of the last fighter in the list. It is 0 if that fighter has no
                // statistics.
                soulPressStage = 0;
            }
            else
            {
                // Soul-press damage is taken out of the character's figure and counted separately.
                // For example, TotalDamage 500 with 40 to self and 60 to the opponent leaves 400.
                dInfo.damage = sta.TotalDamage -sta.SoulPressDamageToSelf- sta.SoulPressDamageToOpponent;
                dInfo.liveTime = sta.LiveTime;
                dInfo.isLive = sta.Actor.IsAlive;
                soulPressStage = sta.Actor.SoulPressStage;
                damageOnEnemy += sta.SoulPressDamageToOpponent;
                damageOnSelf += sta.SoulPressDamageToSelf;
            }

            damageInfoList[i] = dInfo;
        }

        // Soul-press damage a side took is credited to the other side. The player's damageOnSelf
        // therefore goes to the enemy entry, and the enemy's damageOnSelf goes to the player
        // entry.
        if (camp == Camp.Player)
        {
            _playerSoulPressDamageInfo.damage += damageOnEnemy;
            _enemySoulPressDamageInfo.damage += damageOnSelf;
            _playerSoulPressDamageInfo.soulPressStage = soulPressStage;
        }
        else
        {
            _enemySoulPressDamageInfo.damage += damageOnEnemy;
            _playerSoulPressDamageInfo.damage += damageOnSelf;
            _enemySoulPressDamageInfo.soulPressStage = soulPressStage;
        }

        // Sorts slots by damage, highest first. Empty slots are sorted with the rest.
        damageInfoList.Sort(SortDamage);
    }

    /// <summary>
    /// Orders by damage, highest first. The comparer never returns 0: equal damage returns 1.
    /// </summary>
    private static int SortDamage(DamageInfo a, DamageInfo b)
    {
        return a.damage > b.damage ? -1 : 1;
    }

    /// <summary>
    /// Adds only the slot damages; empty slots contribute 0. Soul-press damage is added by the
    /// caller.
    /// </summary>
    private static float CalculateGroupDamage(List<DamageInfo> damageList)
    {
        float totalDamage = 0;
        for (int i = 0; i < damageList.Count; i++)
        {
            totalDamage += damageList[i].damage;
        }
        return totalDamage;
    }

    private static int GetInjuryDescription(ActorStatistics actorStatistics)
    {
        // Reads config entry 1 and indexes it with DamageType. The array needs at least four
        // entries, from NoInjury to Dead.
        ArenaSetting.InjuryDescription[] des = Singleton<ConfigManager>.Instance.ArenaSetting.GetConfigById(1).Injury;

        // No statistics means the character is reported with the Dead description.
        if (actorStatistics == null)
        {
            return des[(int)DamageType.Dead].descriptionId;
        }

        // Current health as a fraction of maximum health.
        float healthPercent = actorStatistics.Actor.Health / actorStatistics.Actor.MaxHealth;

        int id = 0;
        // Thresholds are stored in ten-thousandths. For example, NoInjury 8000 and Injury 5000
        // become 0.8 and 0.5, so a health fraction of 0.6 falls to the Injury branch.
        if (healthPercent >= des[(int)DamageType.NoInjury].value * 0.0001f)
        {
            id = des[(int)DamageType.NoInjury].descriptionId;
        }
        else if (healthPercent < des[(int)DamageType.NoInjury].value * 0.0001f && healthPercent >= des[(int)DamageType.Injury].value * 0.0001f)
        {
            id = des[(int)DamageType.Injury].descriptionId;
        }
        else if (healthPercent < des[(int)DamageType.Injury].value * 0.0001f && healthPercent >= des[(int)DamageType.SeriousInjury].value * 0.0001f)
        {
            id = des[(int)DamageType.SeriousInjury].descriptionId;
        }
        else
        {
            // Reached below the SeriousInjury threshold. The Dead entry's value is never read,
            // only its descriptionId.
            id = des[(int)DamageType.Dead].descriptionId;
        }
        return id;
    }

    /// <summary>
    /// Any camp other than Player or Enemy returns null.
    /// </summary>
    private static ActorStatistics GetActorStatistics(Camp camp, int charId)
    {
        BattleStatisticsManager manager = Singleton<BattleStatisticsManager>.Instance;
        ActorStatistics statistics = null;
        if (camp == Camp.Player)
        {
            statistics = manager.GetPlayerStatistics(charId);
        }
        else if (camp == Camp.Enemy)
        {
            statistics = manager.GetBossStatistics(charId);
        }

        return statistics;
    }

    private void UpdateTeamName()
    {
        BattlePrepareMgr battlePrepareMgr = Singleton<GameManager>.Instance.BattlePrepareMgr;
        // Both labels use the same localized format string 3823, filled with each group's name.
        labelPlayerName.text = string.Format(LanUtil.GetLanStr(3823), battlePrepareMgr.SelfGroup.GroupName) ;
        labelEnemyName.text = string.Format(LanUtil.GetLanStr(3823), battlePrepareMgr.EnemyGroup.GroupName);
    }
}
