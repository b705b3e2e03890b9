using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a level's fighters: holds the level's start until it has the line-ups, and spawns them as
/// the level starts: the player's line-up from the battle's characters, the enemy's from the
/// battle's enemies or else the level's own (set per level in the scene). Each fighter gets its
/// character's attributes and skills, an HP bar and the behaviour FSM that makes it fight.
/// </summary>
public class SpawnManager : Singleton<SpawnManager>
{
    public int totalEnermyCount;
    public int totalBossCount;
    /// <summary>
    /// The level's own enemies, for a battle that brings none.
    /// </summary>
    public List<CharacterInfos> enemyList = new List<CharacterInfos>();
    public Vector3 playerPosition = new Vector3(-3, 0, 0);
    public Vector3 enemyPosition = new Vector3(3, 0, 0);
    public float spacing = 1.5f;
    /// <summary>
    /// The mana of a fighter whose character gives none.
    /// </summary>
    public float maxMana = 100;
    public GameObject hpBarPrefab;
    /// <summary>
    /// The attack the fighters deal: its hit effect, shake and sound.
    /// </summary>
    public AttackBlock attackBlock = new AttackBlock();

    private List<CharacterInfos> _enemies;

    public int TotalEnermyCount
    {
        get { return totalEnermyCount; }
    }

    public int TotalBossCount
    {
        get { return totalBossCount; }
    }

    protected override void Awake()
    {
        base.Awake();
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.LevelStartPause();
        // After the battle's statistics have started counting (their manager hears of the start first).
        levelMgr.LevelPreStartEvent += SpawnFighters;
    }

    void Start()
    {
        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        if (battleMgr.CurBattleSystemType == BattleSystemType.Explore && battleMgr.EnemyList.Count == 0)
        {
            // The explore map's bosses of the level, as the server sent them, with their
            // character's skills at their stage.
            List<CharcaterLeftHpBean> bossList = Singleton<GameManager>.Instance.ExploreMgr.BossList;
            for (int i = 0; i < bossList.Count; ++i)
            {
                CharacterInfos boss = new CharacterInfos();
                boss.CharId = bossList[i].CharacterId;
                boss.StageLevel = bossList[i].Stage;
                boss.GrowthLevel = bossList[i].GrowthLevel;
                int[] skillIds = Singleton<ConfigManager>.Instance.CharacterStage.GetConfigById(CharacterRankupConfig.GetConfigId(boss.CharId, boss.StageLevel)).SkillList;
                for (int j = 0; j < skillIds.Length; ++j)
                {
                    SkillInfo skill = new SkillInfo();
                    skill.SkillId = skillIds[j];
                    boss.SkillInfos.Add(skill);
                }
                battleMgr.EnemyList.Add(boss);
            }
        }
        List<CharacterInfos> enemies = battleMgr.EnemyList.Count > 0 ? battleMgr.EnemyList : enemyList;
        if (enemies == enemyList)
        {
            // The level's own enemies become the battle's line-up, which the battle screens show.
            FighterGroup enemyGroup = new FighterGroup(FighterGroupType.Enemy);
            for (int i = 0; i < enemyList.Count; ++i)
            {
                FighterMin fighter = new FighterMin();
                fighter.Set(enemyList[i].CharId, enemyList[i].StageLevel, enemyList[i].GrowthLevel, 0, 0, 0);
                enemyGroup.FighterList.Add(fighter);
            }
            // The line-up goes by its first fighter's name, as the level names no owner.
            if (enemyList.Count > 0)
            {
                enemyGroup.SetFigherInfo(0, LanUtil.GetLanStr(Singleton<ConfigManager>.Instance.Character.GetConfigById(enemyList[0].CharId).Name));
            }
            Singleton<GameManager>.Instance.BattlePrepareMgr.ResetPrepareBattle(battleMgr.CurBattleSystemType, battleMgr.CharacterList, enemyGroup);
        }
        _enemies = enemies;
        totalEnermyCount = enemies.Count;
        totalBossCount = enemies.Count;
        Singleton<LevelManager>.Instance.LevelStartResume();
    }

    private void SpawnFighters()
    {
        Singleton<LevelManager>.Instance.LevelPreStartEvent -= SpawnFighters;
        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        MainPlayer mainPlayer = Singleton<GameManager>.Instance.MainPlayer;
        List<int> characterList = battleMgr.CharacterList;
        for (int i = 0; i < characterList.Count; ++i)
        {
            Character character = mainPlayer.GetCharacterById(characterList[i]);
            if (character != null)
            {
                Spawn(Camp.Player, character.Info, character.FinalAttributes, character.SkillList, playerPosition - new Vector3(spacing * i, 0, 0));
            }
        }
        for (int i = 0; i < _enemies.Count; ++i)
        {
            // An enemy's attributes and skills come from its character as the player's do.
            Character enemy = new Character(_enemies[i], true);
            Spawn(Camp.Enemy, enemy.Info, enemy.FinalAttributes, enemy.SkillList, enemyPosition + new Vector3(spacing * i, 0, 0));
            enemy.Destroy();
        }
        if (battleMgr.PlayerPetSkillList.Count > 0)
        {
            Singleton<LevelManager>.Instance.LevelStartEvent += SpawnPet;
        }
    }

    protected override void OnDestroy()
    {
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
            levelMgr.LevelPreStartEvent -= SpawnFighters;
            levelMgr.LevelStartEvent -= SpawnPet;
        }
        base.OnDestroy();
    }

    /// <summary>
    /// The player's pet follows the first fighter once the fight has started, its skills working
    /// for the fighter's side.
    /// </summary>
    private void SpawnPet()
    {
        Singleton<LevelManager>.Instance.LevelStartEvent -= SpawnPet;
        ActorBasicState owner = Singleton<LevelManager>.Instance.MainPlayer;
        GameObject pet = new GameObject("Pet");
        pet.SetActive(false);
        pet.AddComponent<ActorOrienter>();
        pet.AddComponent<PetInitializer>();
        ActorFollow follow = pet.AddComponent<ActorFollow>();
        follow.type = ActorFollowType.Pig;
        pet.SetActive(true);
        follow.SetActor(owner, owner.GetComponent<ActorAttachPoint>());
    }

    private void Spawn(Camp camp, CharacterInfos info, CharacterAttributesMin attributes, List<Skill> skills, Vector3 position)
    {
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(info.CharId);
        GameObject go = new GameObject(camp + "_" + info.CharId);
        go.SetActive(false);
        go.tag = camp == Camp.Player ? "Player" : "Enemy";
        go.transform.position = position;
        go.AddComponent<ActorAttachPoint>().baseTransform = go.transform;
        go.AddComponent<ActorOrienter>();
        ActorBasicState actor = go.AddComponent<ActorBasicState>();
        ActorAttackState attack = go.AddComponent<ActorAttackState>();
        go.AddComponent<HpBarBinder>().hpBarPrefab = hpBarPrefab;
        go.AddComponent<BaseAttackEffect>();
        // The fighter's behaviour starts with the level.
        PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
        fsm.FsmName = Global.PLAYER_SIMULATE_FSM;
        fsm.enabled = false;

        actor.Id = info.CharId;
        actor.ActorName = LanUtil.GetLanStr(config.Name);
        actor.Stage = info.StageLevel;
        actor.GrowthLevel = info.GrowthLevel;
        if (camp == Camp.Player)
        {
            // The player's fighters wear the player's title.
            TitleMgr titleMgr = Singleton<GameManager>.Instance.TitleMgr;
            actor.TitleId = titleMgr.CurWearedTitleId;
            actor.TitleLevel = titleMgr.CurWearedTitleLevel;
        }
        float hpShare = 1;
        if (camp == Camp.Player && Singleton<GameManager>.Instance.Battle.CurBattleSystemType == BattleSystemType.Explore)
        {
            // An explore fighter starts at the share of its health that the map carries from its fights before.
            hpShare = Singleton<GameManager>.Instance.ExploreMgr.GetCharaHp(info.CharId);
        }
        actor.MaxHealth = attributes.hp;
        actor.Health = attributes.hp * hpShare;
        actor.MaxMana = attributes.mp > 0 ? attributes.mp : maxMana;
        actor.Mana = actor.MaxMana;
        actor.MaxStamina = attributes.sta;
        actor.Stamina = attributes.sta;
        attack.Camp = camp;
        attack.attackBlock = attackBlock;
        attack.Atk = attributes.atk;
        attack.Def = attributes.def;
        // The attributes' crit is a fraction, the attack's a percentage.
        attack.Crit = attributes.crit * 100;
        for (int i = 0; i < skills.Count; ++i)
        {
            attack.AddSkill(skills[i]);
        }
        go.SetActive(true);
        Singleton<LevelManager>.Instance.AddActor(actor, camp);
    }
}
