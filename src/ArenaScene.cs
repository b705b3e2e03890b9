/*
 * Shows opponent characters as static figures in a scene, for one of five modes picked by
 * sceneType. Start subscribes to the UIManager panel open and close events and to the data event
 * of that mode's manager; OnDestroy removes the same handlers. Opening the mode's panel redraws at
 * once from the manager's current data, and new data redraws while the panel is open. Closing any
 * of the five mode panels removes the figures. Each redraw despawns the previous figures, then
 * places opponent team i at arenaLocation[i] and its character j at slot j, recording every
 * spawned actor in characterList for the next clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaScene : MonoBehaviour
{
    /// <summary>
    /// Decides which manager event Start subscribes to and which panel counts as this scene's own.
    /// </summary>
    public enum SceneType
    {
        Arena,
        Butterfly,
        GangBattle,
        TopArena,
        Warriors
    }

    /// <summary>
    /// One placement slot; location gives the spawn position, and an unset location puts the figure
    /// at the world origin.
    /// </summary>
    [System.Serializable]
    public struct LocationInfo
    {
        public Transform location;
        public int sortingOrder;
    }

    /// <summary>
    /// The slots for one opponent team, filled in character order.
    /// </summary>
    [System.Serializable]
    public struct ArenaLocation
    {
        public LocationInfo[] location;
    }

    /// <summary>
    /// One entry per opponent team; a list with more teams than entries spawns nothing at all.
    /// </summary>
    public List<ArenaLocation> arenaLocation;
    public SceneType sceneType;

    /// <summary>
    /// Every actor spawned here, so DespawnOpponentList can return them all to the resource
    /// manager.
    /// </summary>
    private List<Transform> characterList = new List<Transform>();

    /// <summary>
    /// Only the event of the mode matching sceneType is subscribed; Warriors also listens for super
    /// star team data.
    /// </summary>
    void Start()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        UIManager uiMgr = Singleton<UIManager>.Instance;
        uiMgr.OnPanelStartOpenEvent += OnPanelOpen;
        uiMgr.OnPanelStartCloseEvent += OnPanelClose;

        if (sceneType == SceneType.Arena)
        {
            gameMgr.ArenaMgr.OnArenaInfoChangedEvent += OnArenaOpponentListChanged;
        }
        else if (sceneType == SceneType.Butterfly)
        {
            gameMgr.ButterflyMgr.OnButterflyInfoChangedEvent += OnButterflyOpponentListChanged;
        }
        else if(sceneType == SceneType.GangBattle)
        {
            gameMgr.GangBattleMgr.OpponentListChangedEvent += OnGangBattleOpponentListChanged;
        }
        else if(sceneType == SceneType.TopArena)
        {
            gameMgr.TopArenaMgr.OpponentInfoReceivedEvent += OnOpponentInfoReceived;
        }
        else if(sceneType == SceneType.Warriors)
        {
            gameMgr.WarriorsMgr.OpponentInfoReceivedEvent += OnWarriorsOpponentInfoReceived;
            gameMgr.WarriorsMgr.InitSuperStarTeam += OnWarriorsSuperStarInfoChanged;
        }
    }

    /// <summary>
    /// Mirrors Start, checking each singleton instance for null before removing its handlers.
    /// </summary>
    void OnDestroy()
    {
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if(uiMgr != null)
        {
            uiMgr.OnPanelStartOpenEvent -= OnPanelOpen;
            uiMgr.OnPanelStartCloseEvent -= OnPanelClose;
        }        

        GameManager gameMgr = Singleton<GameManager>.Instance;
        if(gameMgr != null)
        {
            if (sceneType == SceneType.Arena)
            {
                gameMgr.ArenaMgr.OnArenaInfoChangedEvent -= OnArenaOpponentListChanged;
            }
            else if(sceneType == SceneType.Butterfly)
            {
                gameMgr.ButterflyMgr.OnButterflyInfoChangedEvent -= OnButterflyOpponentListChanged;
            }
            else if(sceneType == SceneType.GangBattle)
            {
                gameMgr.GangBattleMgr.OpponentListChangedEvent -= OnGangBattleOpponentListChanged;
            }
            else if(sceneType == SceneType.TopArena)
            {
                gameMgr.TopArenaMgr.OpponentInfoReceivedEvent -= OnOpponentInfoReceived;
            }
            else if(sceneType == SceneType.Warriors)
            {
                gameMgr.WarriorsMgr.OpponentInfoReceivedEvent -= OnWarriorsOpponentInfoReceived;
                gameMgr.WarriorsMgr.InitSuperStarTeam -= OnWarriorsSuperStarInfoChanged;
            }
        }
    }

    /// <summary>
    /// Panels of other modes are ignored. The matching handler is called with arguments its own
    /// filters accept (OpponentList or true), so the scene redraws from data the manager already
    /// holds.
    /// </summary>
    void OnPanelOpen(PanelType panelType)
    {
        if(!((panelType == PanelType.ArenaPanel && sceneType == SceneType.Arena)||
            (panelType == PanelType.ButterflyPanel && sceneType == SceneType.Butterfly)||
            (panelType == PanelType.GangBattleFightingPanel && sceneType == SceneType.GangBattle)||
            (panelType == PanelType.TopArenaPanel && sceneType == SceneType.TopArena)||
            (panelType == PanelType.WarriorsPanel && sceneType == SceneType.Warriors)))
        {
            return;
        }

        if(panelType == PanelType.ArenaPanel)
        {
            OnArenaOpponentListChanged(ArenaMgr.ArenaInfoType.OpponentList);
        }
        else if(panelType == PanelType.ButterflyPanel)
        {
            OnButterflyOpponentListChanged(ButterflyMgr.ButterflyInfoType.OpponentList);
        }
        else if(panelType == PanelType.GangBattleFightingPanel)
        {
            OnGangBattleOpponentListChanged();
        }
        else if(panelType == PanelType.TopArenaPanel)
        {
            OnOpponentInfoReceived(true);
        }
        else if(panelType == PanelType.WarriorsPanel)
        {
            OnWarriorsOpponentInfoReceived(true);
        }
    }

    /// <summary>
    /// Any of the five mode panels clears the figures, whatever this scene's sceneType is.
    /// </summary>
    void OnPanelClose(PanelType panelType)
    {
        if(!(panelType == PanelType.ArenaPanel || 
            panelType == PanelType.ButterflyPanel ||
            panelType == PanelType.GangBattleFightingPanel ||
            panelType == PanelType.TopArenaPanel ||
            panelType == PanelType.WarriorsPanel))
        {
            return;
        }

        DespawnOpponentList();
    }

    /// <summary>
    /// Redraws only while ArenaPanel is open and only when the change concerns the opponent list;
    /// other info types are ignored.
    /// </summary>
    void OnArenaOpponentListChanged(ArenaMgr.ArenaInfoType arenaType)
    {
        if(!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ArenaPanel))
        {
            return;
        }

        if (arenaType != ArenaMgr.ArenaInfoType.OpponentList)
            return;

        ArenaMgr arenaMgr = Singleton<GameManager>.Instance.ArenaMgr;
        List<ArenaOpponentInfo> arenaOpponentList = arenaMgr.CurOpponetList;
        UpdateOpponentList(arenaOpponentList);
    }

    /// <summary>
    /// Gang battle opponents reuse the arena layout through UpdateOpponentList.
    /// </summary>
    void OnGangBattleOpponentListChanged()
    {
        if(!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.GangBattleFightingPanel))
        {
            return;
        }

        GangBattleMgr gangBattleMgr = Singleton<GameManager>.Instance.GangBattleMgr;
        List<ArenaOpponentInfo> arenaOpponentList = gangBattleMgr.OpponentInfos;
        UpdateOpponentList(arenaOpponentList);
    }

    /// <summary>
    /// A false flag is ignored; only the result of an opponent request triggers a redraw.
    /// </summary>
    private void OnOpponentInfoReceived(bool isRequestOpponent)
    {
        if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.TopArenaPanel))
            return;

        if (!isRequestOpponent)
            return;

        UpdateTopArenaOpponentList();
    }

    private void OnWarriorsOpponentInfoReceived(bool isRequestOpponent)
    {
        if (!isRequestOpponent || !Singleton<UIManager>.Instance.IsPanelOpend(PanelType.WarriorsPanel))
            return;

        UpdateWarriorsOpponentList();
    }

    /// <summary>
    /// Redraws from the info passed in, and only while WarriorsSuperStarPanel is open.
    /// </summary>
    private void OnWarriorsSuperStarInfoChanged(PeerlessSuperStar superInfo)
    {
        if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.WarriorsSuperStarPanel))
            return;

        UpdateWarriorsSuperStarList(superInfo);

    }

    private void UpdateWarriorsOpponentList()
    {
        // Old figures are cleared before the HasOpponent check, so with no opponent the scene is
        // left empty.
        DespawnOpponentList();

        WarriorsMgr warriorsMgr = Singleton<GameManager>.Instance.WarriorsMgr;
        if (!warriorsMgr.HasOpponent)
            return;

        List<TopArenaOpponentCharacterInfo> opponentCharacterInfos = warriorsMgr.OpponentInfo.GetOpponentCharacterInfos();

        // More teams than arenaLocation entries logs a warning in debug builds and spawns nothing.
        // For example, 4 teams with 3 entries shows no figures, unlike the per-team character
        // overflow, which SpawnOpponentList truncates.
        if (opponentCharacterInfos.Count > arenaLocation.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("error opponentList count:{0}", opponentCharacterInfos.Count));
            }
            return;
        }

        for (int i = 0; i < opponentCharacterInfos.Count; ++i)
        {
            List<ArenaFightCharacterInfo> oppoCharacterInfos = opponentCharacterInfos[i].GetOppoCharacters();
            var position = arenaLocation[i];

            SpawnOpponentList(oppoCharacterInfos, position);
        }
    }

    /// <summary>
    /// Same layout rule as the opponent lists, but teams come from the super star in superInfo and
    /// fighters are placed by SpawnSuperStarList.
    /// </summary>
    private void UpdateWarriorsSuperStarList(PeerlessSuperStar superInfo)
    {
        DespawnOpponentList();

        WarriorsMgr warriorsMgr = Singleton<GameManager>.Instance.WarriorsMgr;
        List<TopArenaRankingFightTeamInfo> superLineUp = superInfo.SuperStar.GetFightTeamInfos(); 

        if (superLineUp.Count > arenaLocation.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("error superStar count:{0}", superLineUp.Count));
            }
            return;
        }

        for (int i = 0; i < superLineUp.Count; ++i)
        {
            List<TopArenaRankingFightersInfo> fightsInfo = superLineUp[i].GetFightCharacters();
            var position = arenaLocation[i];

            SpawnSuperStarList(fightsInfo, position);
        }
    }

    /// <summary>
    /// Top arena counterpart of UpdateWarriorsOpponentList, reading its data from TopArenaMgr.
    /// </summary>
    private void UpdateTopArenaOpponentList()
    {
        DespawnOpponentList();

        TopArenaMgr topArenaMgr = Singleton<GameManager>.Instance.TopArenaMgr;
        if (!topArenaMgr.HasOpponent)
            return;

        List<TopArenaOpponentCharacterInfo> opponentCharacterInfos = topArenaMgr.OpponentInfo.GetOpponentCharacterInfos();

        if (opponentCharacterInfos.Count > arenaLocation.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("error opponentList count:{0}", opponentCharacterInfos.Count));
            }
            return;
        }

        for (int i = 0; i < opponentCharacterInfos.Count; ++i)
        {
            List<ArenaFightCharacterInfo> oppoCharacterInfos = opponentCharacterInfos[i].GetOppoCharacters();
            var position = arenaLocation[i];

            SpawnOpponentList(oppoCharacterInfos, position);
        }
    }

    /// <summary>
    /// Shared by arena and gang battle: clears first, then refuses the whole list if it has more
    /// teams than arenaLocation entries.
    /// </summary>
    void UpdateOpponentList(List<ArenaOpponentInfo> opponentList)
    {
        DespawnOpponentList();

        if (opponentList.Count > arenaLocation.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("error opponentList count:{0}", opponentList.Count));
            }
            return;
        }

        for (int i = 0; i < opponentList.Count; ++i)
        {
            List<ArenaFightCharacterInfo> oppoCharacterInfos = opponentList[i].GetOppoCharacterInfos();
            var position = arenaLocation[i];

            SpawnOpponentList(oppoCharacterInfos, position);
        }
    }

    /// <summary>
    /// Same filters as the arena handler, with the layout logic written inline for butterfly
    /// opponents.
    /// </summary>
    void OnButterflyOpponentListChanged(ButterflyMgr.ButterflyInfoType butterflyType)
    {
        if(!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ButterflyPanel))
        {
            return;
        }

        if (butterflyType != ButterflyMgr.ButterflyInfoType.OpponentList)
            return;

        DespawnOpponentList();

        ButterflyMgr butterflyMgr = Singleton<GameManager>.Instance.ButterflyMgr;

        List<ButterflyOpponentInfo> arenaOpponentList = butterflyMgr.CurOpponentList;

        if (arenaOpponentList.Count > arenaLocation.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("error arenaOpponentList count:{0}", arenaOpponentList.Count));
            }
            return;
        }

        for (int i = 0; i < arenaOpponentList.Count; ++i)
        {
            List<ArenaFightCharacterInfo> oppoCharacterInfos = arenaOpponentList[i].GetOppoCharacterInfos();
            var position = arenaLocation[i];

            SpawnOpponentList(oppoCharacterInfos, position);
        }
    }

    /// <summary>
    /// Extra characters are truncated rather than refused. For example, 5 characters and 3 slots
    /// logs a warning in debug builds and spawns the first 3, each at slot j with its character id
    /// and stage level.
    /// </summary>
    void SpawnOpponentList(List<ArenaFightCharacterInfo> oppoCharacterInfos, ArenaLocation position)
    {
        LocationInfo[] locations = position.location;
        if (oppoCharacterInfos.Count > locations.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Opponent count {0} is greater than Arena position count:", oppoCharacterInfos.Count));
            }
        }

        var minCount = Mathf.Min(oppoCharacterInfos.Count, locations.Length);
        for (int j = 0; j < minCount; j++)
        {
            int characterId = oppoCharacterInfos[j].CharacterId;
            int stage = oppoCharacterInfos[j].CharacterStageLevel;
            LocationInfo location = locations[j];

            SpawnActor(characterId, stage, location);
        }
    }

    /// <summary>
    /// Despawns each actor through the resource manager, then empties the list so a later clear
    /// does not return the same actors again.
    /// </summary>
    void DespawnOpponentList()
    {
        // clear character with pre arena opponent info
        for (int i = 0; i < characterList.Count; ++i)
        {
            Transform actor = characterList[i];
            Singleton<ActorResourceManager>.Instance.DespawnEx(actor);
        }

        characterList.Clear();
    }

    /// <summary>
    /// Counterpart of SpawnOpponentList for super star fighters, which carry their stage in
    /// CharacterStage.
    /// </summary>
    void SpawnSuperStarList(List<TopArenaRankingFightersInfo> superStarCharacterInfos, ArenaLocation position)
    {
        LocationInfo[] locations = position.location;
        if (superStarCharacterInfos.Count > locations.Length)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Opponent count {0} is greater than Arena position count:", superStarCharacterInfos.Count));
            }
        }

        var minCount = Mathf.Min(superStarCharacterInfos.Count, locations.Length);
        for (int k = 0; k < minCount; k++)
        {
            int characterId = superStarCharacterInfos[k].CharacterId;
            int stage = superStarCharacterInfos[k].CharacterStage;
            LocationInfo location = locations[k];

            SpawnActor(characterId, stage, location);
        }
    }

    /// <summary>
    /// Returns without spawning when the character config, or the resource for that stage, is
    /// missing.
    /// </summary>
    void SpawnActor(int characterId, int stage, LocationInfo location)
    {
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(characterId);
        if (config == null)
        {
            return;
        }

        CharacterResourceConfig.CharacterResource cResource = CharacterResourceConfig.GetResource(config.ResourceId,
            stage);
        if (cResource == null)
        {
            return;
        }

        Vector3 pos = Vector3.zero;
        Transform loc = location.location;
        if (loc != null)
        {
            pos = loc.position;
        }

        ActorResourceManager actorMgr = Singleton<ActorResourceManager>.Instance;
        // Spawns the resource's simplePrefab, then fixes the attach point to the same position.
        Transform actor = actorMgr.SpawnEx(cResource.simplePrefab, pos);
        if (actor != null)
        {
            ActorAttachPoint attachPoint = actor.GetComponent<ActorAttachPoint>();
            attachPoint.FixPosition(pos);

            // All three FSMs are turned off so the figure takes no commands, control or simulated
            // behavior and stays a static display.
            PlayMakerFSM fsm = ActionUtils.GetGameObjectFsm(actor.gameObject, "PlayerControllFsm");
            if (fsm != null)
            {
                fsm.enabled = false;
            }

            fsm = ActionUtils.GetGameObjectFsm(actor.gameObject, "PlayerCommandFSM");
            if (fsm != null)
            {
                fsm.enabled = false;
            }

            fsm = ActionUtils.GetGameObjectFsm(actor.gameObject, "PlayerBehaviorSimulateFSM");
            if (fsm != null)
            {
                fsm.enabled = false;
            }

            // Recorded as soon as it spawns, before sorting is set up, so DespawnOpponentList will
            // return it.
            characterList.Add(actor);

            // Sorted as Camp.Enemy: through ActorBasicStateLite when present, otherwise directly
            // on the root Renderer with the enemy layer and the next order from
            // LevelManager.AdvanceSortingOrder.
            ActorBasicStateLite state = actor.GetComponent<ActorBasicStateLite>();
            if (state != null)
            {
                state.InitRendererSortingLayer(Camp.Enemy);
            }
            else
            {
                Renderer renderer = actor.GetComponent<Renderer>();
                if (renderer != null)
                {
                    renderer.sortingLayerName = LevelManager.GetSortingLayerByCamp(Camp.Enemy);
                    renderer.sortingOrder = Singleton<LevelManager>.Instance.
                        AdvanceSortingOrder(Camp.Enemy);
                }
            }
            // Also asks the manager to preload the resource's prefab field, which is separate from
            // the simplePrefab spawned above.
            actorMgr.PreLoadActor(cResource.prefab);
        }
    }
}
