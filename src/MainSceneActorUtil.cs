/*
 * Builds and maintains the main scene's actors: the local player's actor and one actor per entry
 * in the synced other-player list. Init subscribes to game-manager events and pre-spawns the
 * needed prefabs, SpawnAllPlayer creates the actors, and UnInit unsubscribes and despawns them, so
 * Init and UnInit are meant to be paired. Each equipment, title, pet, soul-press or character
 * event goes to the single main-player ActorGather, which either rebuilds the whole actor or swaps
 * one attachment. The main player's PlayerCommand finish event is relayed outward through
 * OnPlayerDoCommandEvent. Scene positions come from playerLocation, indexed by the current scene
 * type.
 */
using UnityEngine;
using System.Collections.Generic;


public class MainSceneActorUtil : SceneSingleton<MainSceneActorUtil>
{
    private const int      OTHER_PLAYER_SORTING_ORDER = 1;     // 其他玩家的显示层级
    private const int      PLAYER_SORTING_ORDER       = 1000;  // 自己的显示层级
    /// <summary>
    /// Used only as the radius of the editor gizmo spheres drawn in OnDrawGizmosSelected.
    /// </summary>
    private const float    TICK_INTERVAL              = 0.1f;

    public float           leftBorder                 = 0f;    // 其他玩家生成位置的左边界
    public float           rightBorder;                        // 其他玩家生成位置的右边界
    public float           otherPlayerY               = 1f;    // 其他玩家生成的Y位置

    /// <summary>
    /// The single main-player actor; the same instance is despawned and respawned rather than
    /// replaced, so SpawnPlayer can read its earlier ActorPos.
    /// </summary>
    private ActorGather     _mainPlayer                 = new ActorGather();
    /// <summary>
    /// Actors this class owns for other players; rebuilt from scratch whenever the synced list
    /// changes.
    /// </summary>
    private List<ActorGather>  _otherPlayerList            = new List<ActorGather>();
    /// <summary>
    /// PlayerCommand found on the spawned main actor; its finish event is hooked here and must be
    /// unhooked before the actor is replaced.
    /// </summary>
    private PlayerCommand  _mainPlayerCommand          = null;
    /// <summary>
    /// Scratch map from prefab name to how many instances to pre-spawn; filled and emptied within a
    /// single PreSpawn call.
    /// </summary>
    private Dictionary<string, int> _preSpawnPrefabDic = new Dictionary<string, int>();

    /// <summary>
    /// Player positions per scene, indexed by the integer value of SceneType in GetPlayerPosition.
    /// </summary>
    public List<Vector3>   playerLocation;
    public float           cameraPanningDelay = 1f;
    public event Callback<PlayerCommandType>
                           OnPlayerDoCommandEvent;      // 玩家完成动作的回调

    #region

    protected override void Awake()
    {
        base.Awake();
        if (Global.DEBUG)
        {
            // Only checked in debug builds; GetPlayerPosition indexes this list by scene type, so
            // too few entries would throw there rather than here.
            if (playerLocation.Count < 2)
            {
                Debug.LogWarning("Scene target list is invalid!");
            }
        }
    }

    /// <summary>
    /// Spawns the main player first, then other players only when MainSceneMgr.GetOtherPlayerInfos
    /// returns true; otherwise they are left to OtherPlayerInfoChangedEvent, which Init subscribes
    /// to SpawnOtherPlayer.
    /// </summary>
    public void SpawnAllPlayer()
    {
        SpawnPlayer();

        if (Singleton<GameManager>.Instance.MainSceneMgr.GetOtherPlayerInfos())
        {
            SpawnOtherPlayer();
        }
    }

    /// <summary>
    /// Subscribes each of the nine handlers that UnInit removes, then calls PreSpawn, which reads
    /// the fighting character and the other-player list, so those must be loaded by the time Init
    /// runs.
    /// </summary>
    public void Init()
    {
        GameManager  mgr = Singleton<GameManager>.Instance;
        // 注册事件
        // 玩家交互相关
        mgr.MainSceneMgr.OtherPlayerInfoChangedEvent += SpawnOtherPlayer;
        // 当正在战斗的机器人改变时改变主玩家的Actor
        mgr.Mission.OnFightingCharacterChangedEvent += OnFightingCharacterChanged;
        // 当玩家当前装备的机器人的信息改变的时候（主要是进阶）
        mgr.MainPlayer.OnCharacterInfoChangedEvent += OnCharacterInfoChanged;
        mgr.SoulPressMgr.AttributesChangedEvent += OnSoulPressEffect;
        mgr.KnifeMgr.KnifeSkinStagechangeEvent += OnKnifeSkinChage;
        mgr.KnifeMgr.KnifeSkinOver += OnKnifeSkinOver;
        mgr.KnifeMgr.OnKnifeChangeEvent += OnKnifeEffect;
        mgr.PetMgr.OnPigChageEvent += OnPigChage;

        mgr.TitleMgr.CurWearedTitleChangeEvent += OnCurWearedTitleChange;
        PreSpawn();
    }

    public void UnInit()
    {
        GameManager mgr = Singleton<GameManager>.Instance;
        // unregister event
        if (mgr != null)
        {
            mgr.MainSceneMgr.OtherPlayerInfoChangedEvent -= SpawnOtherPlayer;
            mgr.Mission.OnFightingCharacterChangedEvent -= OnFightingCharacterChanged;
            mgr.MainPlayer.OnCharacterInfoChangedEvent -= OnCharacterInfoChanged;
            mgr.SoulPressMgr.AttributesChangedEvent -= OnSoulPressEffect;
            mgr.KnifeMgr.KnifeSkinOver -= OnKnifeSkinOver;

            mgr.KnifeMgr.KnifeSkinStagechangeEvent -= OnKnifeSkinChage;
            mgr.KnifeMgr.OnKnifeChangeEvent -= OnKnifeEffect;
            mgr.PetMgr.OnPigChageEvent -= OnPigChage;
            mgr.TitleMgr.CurWearedTitleChangeEvent -= OnCurWearedTitleChange;
        }


        _mainPlayer.Despawn();
        // Cleared so a later SpawnPlayer does not try to unhook from the old command a second
        // time.
        if (_mainPlayerCommand != null)
        {
            _mainPlayerCommand.PlayerCommandFinishEvent -= OnPlayerCommandFinish;
            _mainPlayerCommand = null;
        }

        DespawnOtherPlayer();
    }

    #endregion


    // 生成其他玩家显示actor
    private  void SpawnOtherPlayer()
    {
        List<SyncPlayer> opList = Singleton<GameManager>.Instance.MainSceneMgr.OtherPlayerList;
        // An empty list despawns the actors from the previous list and returns early.
        if (opList.Count == 0)
        {
            DespawnOtherPlayer();
            if (Global.DEBUG)
            {
                Debug.Log("No OtherPlayer Info!");
            }
            return;
        }

        // A non-empty list also replaces every previous actor, so repeated change events leave no
        // stale or duplicate other-player actors.
        DespawnOtherPlayer();

        // Actors are spawned in list order; the index becomes each actor's sorting-order offset.
        for (int i = 0; i < opList.Count; ++i)
        {
            SpawnOtherPlayerImpl(i);
        }
    }

    private  void SpawnOtherPlayerImpl(int index)
    {
        List<SyncPlayer>      opList = Singleton<GameManager>.Instance.MainSceneMgr.OtherPlayerList;
        SyncPlayer            player = opList[index];
        CharacterSyncInfo     character = player.character;

        // The random value becomes the x coordinate, uniform between leftBorder and rightBorder; y
        // is fixed at otherPlayerY, so other players can overlap.
        float floatY   = Random.Range(leftBorder, rightBorder);
        var   position = new Vector3(floatY, otherPlayerY, 0);
        var   playerId = player.player.PlayerId;
        // Orders start at OTHER_PLAYER_SORTING_ORDER, e.g. three players get 1, 2 and 3, all below
        // the main player's 1000.
        int   sortingOrder = OTHER_PLAYER_SORTING_ORDER + index;


        // Other players are assembled in Camp.Enemy with their own synced id, soul-press stage,
        // knife, pet, title and character data.
        ActorAssemblyInfo assemblyInfo = 
            new ActorAssemblyInfo(character.CharacterId, character.StageLevel, Camp.Enemy, 
                                  player.player.SoulPressStage, player.player.KnifeId, player.player.PetId, position, sortingOrder, playerId,
                                  player.player.TitleId,player.player.TitleLevel,character);


        ActorGather actor = new ActorGather();
        actor.Spawn(assemblyInfo);
        
        if (actor == null)
        {
            return;
        }

        _otherPlayerList.Add(actor);
    }

    /// <summary>
    /// Looks up the character config and returns the simple prefab name for the given stage, or an
    /// empty string when the id has no config; AddPreSpawnPrefab ignores empty names.
    /// </summary>
    public static string GetSafePrefabName(int characterId, int stage)
    {
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(characterId);
        if (config == null)
        {
            return string.Empty;
        }
        
        CharacterResourceConfig.CharacterResource resource = CharacterResourceConfig.GetResource(config.ResourceId, stage);
        return resource.simplePrefab;
    }

    // 生成自己的actor
    private  void SpawnPlayer()
    {
        // Unhook the old command first so the actor being despawned no longer raises finish events
        // into this class.
        if (_mainPlayerCommand != null)
        {
            _mainPlayerCommand.PlayerCommandFinishEvent -= OnPlayerCommandFinish;
        }

        _mainPlayer.Despawn();

        GameManager mgr = Singleton<GameManager>.Instance;
        // Built from the mission's current fighting character; the result is used without a null
        // check, so that id must be known to MainPlayer.
        Character   character = mgr.MainPlayer.GetCharacterById(mgr.Mission.FightingCharacter);
        Vector3     position  = GetPlayerPosition();
        Vector3            orignPos   = _mainPlayer.Info.ActorPos;

        // A non-zero ActorPos keeps its x: with ActorPos.x = 3.2 the new actor spawns at x = 3.2,
        // taking y and z from the scene location; a zero vector uses the scene location unchanged.
        if (orignPos != Vector3.zero)
        {
            position.x = orignPos.x;
        }
        
        int         stage      = character.Stage;

        int         soulPressStage = mgr.SoulPressMgr.EffectStage;
        int         knifeId = mgr.KnifeMgr.KnifeId;

        int titleId  = mgr.TitleMgr.CurWearedTitleId;
        int titleLevel = mgr.TitleMgr.CurWearedTitleLevel;

        // The main player uses Camp.Player, the fixed top sorting order and player id 0.
        ActorAssemblyInfo assemblyInfo = 
            new ActorAssemblyInfo(character.CharId, stage, Camp.Player, 
                                  soulPressStage, knifeId,mgr.PetMgr.PetId, position, PLAYER_SORTING_ORDER, 0,
                titleId,titleLevel);
        Transform playerTrans = _mainPlayer.Spawn(assemblyInfo);

        // bind callback
        if (playerTrans != null)
        {
            // When no PlayerCommand is found the field becomes null, so PlayerMoveToTarget returns
            // early and no finish events are relayed.
            _mainPlayerCommand = playerTrans.GetComponent<PlayerCommand>();
            if (_mainPlayerCommand == null)
            {
                if (Global.DEBUG)
                {
                    Debug.LogWarning("PlayerCommand not bind!");
                }
            }
            else
            {
                _mainPlayerCommand.PlayerCommandFinishEvent += OnPlayerCommandFinish;
            }
        }
    }

    /// <summary>
    /// Counts how many instances of each prefab the scene will need (main character, main knife,
    /// each other player's character and knife) and asks ActorResourceManager to pre-spawn them in
    /// one batch; e.g. two other players sharing the main player's prefab give that name a count of
    /// 3.
    /// </summary>
    private  void PreSpawn()
    {
        GameManager  mgr       = Singleton<GameManager>.Instance;

        Character           character  = mgr.MainPlayer.GetCharacterById(mgr.Mission.FightingCharacter);

        string              prefabName = GetSafePrefabName (character.CharId, character.Stage);
        AddPreSpawnPrefab (prefabName);

        prefabName = ActorGather.GetKnifePrefab(mgr.KnifeMgr.KnifeId);
        AddPreSpawnPrefab(prefabName);

        List<SyncPlayer>    opList     = mgr.MainSceneMgr.OtherPlayerList;
        for (int i = 0; i < opList.Count; ++i)
        {
            SyncPlayer        player    = opList[i];
            CharacterSyncInfo syncInfo = player.character;
            prefabName = GetSafePrefabName(syncInfo.CharacterId, syncInfo.StageLevel);

			if (!string.IsNullOrEmpty(prefabName))
            {
                AddPreSpawnPrefab(prefabName);
            }

            prefabName = ActorGather.GetKnifePrefab(player.player.KnifeId);

            if (!string.IsNullOrEmpty(prefabName))
            {
                AddPreSpawnPrefab(prefabName);
            }
        }

        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        foreach (var item in _preSpawnPrefabDic)
        {
            resourceMgr.PreSpawn(item.Key, item.Value, true, true);
        }

        // Emptied so a later Init starts counting from zero instead of adding to old totals.
        _preSpawnPrefabDic.Clear();
    }

    /// <summary>
    /// Null or empty names are dropped; a repeated name increments its count, and a new one starts
    /// at 1.
    /// </summary>
    private  void AddPreSpawnPrefab(string prefabName)
    {
        if (string.IsNullOrEmpty(prefabName))
        {
            return;
        }

        int count = 0;
        if (_preSpawnPrefabDic.TryGetValue(prefabName, out count))
        {
            _preSpawnPrefabDic[prefabName] = ++count;
        }
        else
        {
            _preSpawnPrefabDic.Add(prefabName, 1);
        }
    }


    /// <summary>
    /// Despawns each owned actor and empties the list, so a second call has nothing left to
    /// despawn.
    /// </summary>
    private  void DespawnOtherPlayer()
    {
        for (int i = 0; i < _otherPlayerList.Count; ++i)
        {
            _otherPlayerList[i].Despawn();
        }

        _otherPlayerList.Clear();
    }

    private  void OnCharacterInfoChanged(Character character, CharacterChangedType type)
    {
        int fightingCharacter = Singleton<GameManager>.Instance.Mission.FightingCharacter;

        // Only a stage-up of the character currently fighting triggers a rebuild, since the prefab
        // is chosen by stage; any other change or character is ignored.
        if (fightingCharacter != character.Info.CharId || type !=  CharacterChangedType.StageUp)
        {
            return;
        }

        SpawnPlayer();
    }

    private void OnCurWearedTitleChange(int titleId)
    {
        if(_mainPlayer!=null)
        {
            int lel = 0;
            // Title id 0 skips the lookup and passes level 0 to UpdateTitle.
            if (titleId != 0)
            {
                TitleInfo info =Singleton<GameManager>.Instance.TitleMgr.GetTitleInfo(titleId);
                lel = info.TitleLevel;
            }

            _mainPlayer.UpdateTitle(titleId,lel);
        }
    }
    
    private  void OnSoulPressEffect(bool isLose, SoulPressChangeType type)
    {
        // EquipSkillWear changes are ignored; any other change removes the effect when isLose is
        // set, or adds it at the manager's current EffectStage.
        if (type == SoulPressChangeType.EquipSkillWear)
        {
            return;
        }

        if (isLose)
        {
            _mainPlayer.RemoveSoulPressEffect();
        }
        else
        {
            _mainPlayer.AddSoulPressEffect(Singleton<GameManager>.Instance.SoulPressMgr.EffectStage);
        }
    }

    public void OnPigChage()
    {
        // 宠物不会无限穿脱
        if (Singleton<GameManager>.Instance.PetMgr.PetId == 0 || Singleton<GameManager>.Instance.PetMgr.PetId == -1)
        {
            // Pet id 0 or -1 returns before touching the actor, leaving its pet as it is.
            return;
        }


        // Any other id removes the current pet before spawning the one for the new id.
        _mainPlayer.RemovePig();
        _mainPlayer.SpawanPig(Singleton<GameManager>.Instance.PetMgr.PetId);
    }

    public void OnKnifeEffect(KnifeChangeType type)
    {
        if (type == KnifeChangeType.None)
        {
            return;
        }

        // Each knife change other than None, and both skin events below, rebuild the knife from
        // the manager's current KnifeId.
        _mainPlayer.RemoveKnife();
        _mainPlayer.SpawanKnife(Singleton<GameManager>.Instance.KnifeMgr.KnifeId);
    }

    public void OnKnifeSkinOver()
    {
        _mainPlayer.RemoveKnife();
        _mainPlayer.SpawanKnife(Singleton<GameManager>.Instance.KnifeMgr.KnifeId);
    }
    public void OnKnifeSkinChage()
    {
        _mainPlayer.RemoveKnife();
        _mainPlayer.SpawanKnife(Singleton<GameManager>.Instance.KnifeMgr.KnifeId);
    }

    private  Vector3 GetPlayerPosition()
    {
        SceneType type = MainSceneManager.Instance.PlayerSceneType;
        // The enum value is the list index, e.g. a scene type with value 1 reads
        // playerLocation[1]; the list needs an entry for each value used.
        int       index = (int)type;
        return playerLocation[index];
    }
    
    private  void OnFightingCharacterChanged(int charId)
    {
        SpawnPlayer();
    }
    
    /// <summary>
    /// Relays the command's finish to outside subscribers; the null check skips the call when
    /// nobody is listening.
    /// </summary>
    private  void OnPlayerCommandFinish(PlayerCommandType type)
    {
        if (OnPlayerDoCommandEvent != null)
        {
            OnPlayerDoCommandEvent(type);
        }
    }
    
    #region
    // 瞬移
    public  void PlayerTeleport()
    {
        ActorBasicStateLite player = _mainPlayer.Player;
        // Does nothing until the main actor exists; only x and z come from the scene location, and
        // the current y is kept.
        if (player != null)
        {
            Vector3        targetPos = GetPlayerPosition();
            targetPos.y = player.transform.position.y;
            player.transform.position = targetPos;
        }
    }
    // 执行动作
    public  void PlayerMoveToTarget()
    {
        // Needs the PlayerCommand bound in SpawnPlayer; only the target x is sent with the Run
        // command.
        if (_mainPlayerCommand == null)
        {
            return;
        }

        Vector3      targetPos = GetPlayerPosition();
        _mainPlayerCommand.DoCommand(PlayerCommandType.Run, targetPos.x);
    }
    #endregion

    private void OnDrawGizmosSelected()
    {
        // Editor-only markers: blue at x = 1 on the other-player spawn height, red at x = 0 on the
        // first scene location's height, both with radius TICK_INTERVAL.
        Gizmos.color = Color.blue;
        Vector3 pos1 = new Vector3(1f, otherPlayerY, 0);
        Gizmos.DrawSphere(pos1, TICK_INTERVAL);


        Gizmos.color = Color.red;
        Vector3 pos2 = new Vector3(0, playerLocation[0].y, 0);
        Gizmos.DrawSphere(pos2, TICK_INTERVAL);
    }
}
