/*
 * Shows the escort cargo actors in the scene while the escort panel is open, with one pooled actor
 * for each entry of the escort manager's cargo list, and removes them when the panel closes. Panel
 * open and close events and the escort manager's refresh events drive spawning and despawning, and
 * the manager's tick event advances each spawned item. _escorList and _escorInfoList are parallel
 * lists kept at the same index, so every add and remove must touch both. Selecting an actor
 * requests cargo details and shows a tip for two refusal results.
 */
using System.Collections.Generic;
using UnityEngine;


public class EscortScene : MonoBehaviour
{
    /// <summary>
    /// One entry per road line. SpawnActor indexes it with EscortMgr.GetRoadLine(index), so it
    /// needs an entry for every line that call can return.
    /// </summary>
    public List<ArenaScene.LocationInfo> location;
    /// <summary>
    /// Distance along x that matches 100% escort progress; an actor's x is its start x plus this
    /// times its percent.
    /// </summary>
    public float totalDistance;

    private EscortPanel _escortPanel;

    /// <summary>
    /// Spawned transforms, index-aligned with _escorInfoList; DespawnActor uses one index for both
    /// lists.
    /// </summary>
    private List<Transform> _escorList = new List<Transform>();
    private List<EscorItem> _escorInfoList = new List<EscorItem>();

    private void Start()
    {
        UIManager uiMgr = Singleton<UIManager>.Instance;
        uiMgr.OnPanelStartOpenEvent += OnPanelOpen;
        uiMgr.OnPanelStartCloseEvent += OnPanelClose;

        GameManager gameMgr = Singleton<GameManager>.Instance;
        EscortMgr escortMgr = gameMgr.EscortMgr;
        escortMgr.TickEvent += UpdateActorPos;
        escortMgr.RefeshPlayersEvent += OnRefeshPlayers;
        escortMgr.RefeshPlayerEvent += OnRefeshPlayer;
    }

    /// <summary>
    /// Null-checks the singletons before unsubscribing, because either one may no longer exist at
    /// teardown.
    /// </summary>
    void OnDestroy()
    {
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (null != uiMgr)
        {
            uiMgr.OnPanelStartOpenEvent -= OnPanelOpen;
            uiMgr.OnPanelStartCloseEvent -= OnPanelClose;
        }

        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (null != gameMgr)
        {
            gameMgr.EscortMgr.TickEvent -= UpdateActorPos;
            gameMgr.EscortMgr.RefeshPlayersEvent -= OnRefeshPlayers;
            gameMgr.EscortMgr.RefeshPlayerEvent -= OnRefeshPlayer;
        }
    }

    private void OnPanelOpen(PanelType panelType)
    {
        if (panelType != PanelType.EscortPanel)
        {
            return;
        }
        if (null == _escortPanel)
        {
            // Cached on the first open. SpawnActor and both despawn methods call into this panel.
            _escortPanel = Singleton<UIManager>.Instance.GetPanel(PanelType.EscortPanel).GetComponent<EscortPanel>();
        }
        // Rebuilds from scratch, because UpdatePlayers despawns everything before it respawns.
        UpdatePlayers();
    }

    void OnRefeshPlayers()
    {
        // Refreshes that arrive while the panel is closed are dropped, since the next open
        // rebuilds the whole list.
        if (false == Singleton<UIManager>.Instance.IsPanelOpend(PanelType.EscortPanel))
        {
            return;
        }
        UpdatePlayers();
    }

    void OnRefeshPlayer(long playerId, EscortMgr.CargoUpdateMode mode, bool checkNear)
    {
        if (false == Singleton<UIManager>.Instance.IsPanelOpend(PanelType.EscortPanel))
        {
            return;
        }

        // Add looks up the player's current index so the actor goes on the same road line a full
        // rebuild would give; -1 spawns nothing. Modes other than Add and Remove are ignored.
        if (EscortMgr.CargoUpdateMode.Add == mode)
        {
            EscortMgr escortMgr = Singleton<GameManager>.Instance.EscortMgr;

            int index = escortMgr.GetPlayerIndex(playerId);
            if (index != -1)
            {
                SpawnActor(escortMgr.CargoDetailInfo[index], index);
            }
        }
        else if (EscortMgr.CargoUpdateMode.Remove == mode)
        {
            DespawnActor(playerId);
        }
    }

    void OnSelectEscor(long playerId)
    {
        // Only NoTeam and VitNotEnough show a tip; other results show nothing here.
        var result = Singleton<GameManager>.Instance.EscortMgr.ReqCragoDetail(playerId);
        if (result == EscortMgr.RobCargo.NoTeam)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101534));
        }
        else if (result == EscortMgr.RobCargo.VitNotEnough)
        {
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(101521));
        }
    }

    void UpdatePlayers()
    {
        // Clearing first means each entry is spawned again at its current index and progress,
        // since SpawnActor skips players who are already shown.
        DespawnOpponentList();

        List<EscortMgr.EscortPlayer> detailInfo = Singleton<GameManager>.Instance.EscortMgr.CargoDetailInfo;
        for(int i = 0; i < detailInfo.Count; i++)
        {
            SpawnActor(detailInfo[i], i);
        }
    }

    void OnPanelClose(PanelType panelType)
    {
        if (panelType != PanelType.EscortPanel)
        {
            return;
        }
        DespawnOpponentList();
    }

    void UpdateActorPos()
    {
        for(int i = 0; i < _escorInfoList.Count; i++)
        {
            _escorInfoList[i].Tick();
        }
    }

    void SpawnActor(EscortMgr.EscortPlayer info, int index)
    {
        // A player ID that is already shown is skipped, so no player gets two actors. A warning is
        // logged only with DEBUG on.
        if (IsExist(info.Info.PlayerID))
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("IsExist:{0}  ignore SpawnActor", info.Info.PlayerID));
            }
            return;
        }

        EscortMgr escortMgr = Singleton<GameManager>.Instance.EscortMgr;
        int id = escortMgr.GetActorResourceId(info.Info);
        ActorSpecialConfig.Config config = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.Escor, id);
        // A config id of 0 is treated as no resource for this actor, and nothing is spawned.
        if (config.id == 0)
        {
            return;
        }

        int roadLine = EscortMgr.GetRoadLine(index);
        ArenaScene.LocationInfo locationInfo = location[roadLine];
        Vector3 startPos = Vector3.zero;
        // With no location transform the start falls back to the origin.
        if (null != locationInfo.location)
        {
            startPos = locationInfo.location.position;
        }
        float percent = escortMgr.GetEscortPercent(info.Info.PlayerID);

        Vector3 pos = startPos;
        // Example: start x 2, totalDistance 10 and percent 0.3 give x = 5; y and z keep the start
        // values.
        pos.x = startPos.x + totalDistance * percent;

        Transform escor = Singleton<ActorResourceManager>.Instance.SpawnEx(config.actorPrefab, pos);
        if (null != escor)
        {
            _escorList.Add(escor);
            EscorItem escorInfo = escor.GetComponent<EscorItem>();

            escorInfo.SelectEvent += OnSelectEscor;
            // The item gets the start position and total distance so that its own Tick can place
            // it.
            escorInfo.Init(info, startPos, totalDistance);
            _escorInfoList.Add(escorInfo);

            // The local player's own cargo is handed to the panel to follow; both despawn paths
            // set this back to null.
            if (info.Info.PlayerID == Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.PlayerId)
            {
                _escortPanel.SetSelfCargoFollow(escor.transform);
            }

            Renderer renderer = escor.GetComponentInChildren<Renderer>();
            if (null != renderer)
            {
                // Every escort actor is sorted as an Enemy-camp actor, whoever owns the cargo.
                renderer.sortingLayerName = LevelManager.GetSortingLayerByCamp(Camp.Enemy);
                renderer.sortingOrder = Singleton<LevelManager>.Instance.AdvanceSortingOrder(Camp.Enemy);
            }
        }
    }

    void DespawnActor(long playerId)
    {
        for(int i = 0; i < _escorList.Count; i++)
        {
            // Loops over _escorList but reads both lists by the same index, so they must stay the
            // same length.
            EscorItem escor = _escorInfoList[i];
            if (escor.PlayerId == playerId)
            {
                // Unsubscribes before despawning so the object stops calling OnSelectEscor.
                escor.SelectEvent -= OnSelectEscor;

                Singleton<ActorResourceManager>.Instance.Despawn(_escorList[i]);

                _escorList.RemoveAt(i);
                _escorInfoList.RemoveAt(i);
                if (playerId == Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.PlayerId)
                {
                    _escortPanel.SetSelfCargoFollow(null);
                }
                // Stops at the first match, since IsExist allows at most one actor per player.
                break;
            }
        }
    }

    void DespawnOpponentList()
    {
        for (int i = 0; i < _escorList.Count; i++)
        {
            Transform escor = _escorList[i];

            _escorInfoList[i].SelectEvent -= OnSelectEscor;
            Singleton<ActorResourceManager>.Instance.Despawn(escor);
        }
        // Cleared even if the local player had no cargo actor.
        _escortPanel.SetSelfCargoFollow(null);
        _escorList.Clear();
        _escorInfoList.Clear();
    }

    bool IsExist(long playerId)
    {
        for (int i = 0; i < _escorInfoList.Count; i++)
        {
            EscorItem escor = _escorInfoList[i];
            if(escor.PlayerId == playerId)
            {
                return true;
            }
        }
        return false;
    }
}
