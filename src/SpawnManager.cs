using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a level's fighters when it loads, and holds the level's start until they stand: the
/// player's line-up from the battle's characters, the enemy's from the battle's enemies or else
/// the level's own (set per level in the scene). Each fighter gets its character's attributes and
/// skills, an HP bar and the behaviour FSM that makes it fight.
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
        Singleton<LevelManager>.Instance.LevelStartPause();
    }

    void Start()
    {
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

        if (battleMgr.CurBattleSystemType == BattleSystemType.Explore && battleMgr.EnemyList.Count == 0)
        {
            // The explore map's bosses of the level, as the server sent them.
            List<CharcaterLeftHpBean> bossList = Singleton<GameManager>.Instance.ExploreMgr.BossList;
            for (int i = 0; i < bossList.Count; ++i)
            {
                CharacterInfos boss = new CharacterInfos();
                boss.CharId = bossList[i].CharacterId;
                boss.StageLevel = bossList[i].Stage;
                boss.GrowthLevel = bossList[i].GrowthLevel;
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
            Singleton<GameManager>.Instance.BattlePrepareMgr.ResetPrepareBattle(battleMgr.CurBattleSystemType, characterList, enemyGroup);
        }
        totalEnermyCount = enemies.Count;
        totalBossCount = enemies.Count;
        for (int i = 0; i < enemies.Count; ++i)
        {
            CharacterInfos info = enemies[i];
            CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(info.CharId);
            CharacterAttributesMin attributes = new CharacterAttributesMin();
            attributes.hp = config.Hp;
            attributes.atk = config.Atk;
            attributes.def = config.Def;
            attributes.crit = config.Crit;
            attributes.sta = config.Sta;
            List<Skill> skills = new List<Skill>();
            for (int j = 0; j < info.SkillInfos.Count; ++j)
            {
                skills.Add(new Skill(info.SkillInfos[j].SkillId, info.SkillInfos[j].Enhance * 0.0001f));
            }
            Spawn(Camp.Enemy, info, attributes, skills, enemyPosition + new Vector3(spacing * i, 0, 0));
        }
        if (battleMgr.PlayerPetSkillList.Count > 0)
        {
            Singleton<LevelManager>.Instance.LevelStartEvent += SpawnPet;
        }
        Singleton<LevelManager>.Instance.LevelStartResume();
    }

    protected override void OnDestroy()
    {
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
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
        actor.MaxHealth = attributes.hp;
        actor.Health = attributes.hp;
        actor.MaxMana = attributes.mp > 0 ? attributes.mp : maxMana;
        actor.Mana = actor.MaxMana;
        actor.MaxStamina = attributes.sta;
        actor.Stamina = attributes.sta;
        attack.Camp = camp;
        attack.attackBlock = attackBlock;
        attack.Atk = attributes.atk;
        attack.Def = attributes.def;
        attack.Crit = attributes.crit;
        for (int i = 0; i < skills.Count; ++i)
        {
            attack.AddSkill(skills[i]);
        }
        go.SetActive(true);
        Singleton<LevelManager>.Instance.AddActor(actor, camp);
    }
}
