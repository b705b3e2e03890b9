/*
 * Places title badges over players and bosses in battles whose system config has IsTitle set to 1.
 * Level manager spawn events lead to AddTitle, which uses a pooled picture badge for title level 2
 * or below and a spawned animated resource above that. Picture badges are reused through
 * _picTitleIndex, which counts how many pooled panels are in use. Animated badges are spawned
 * through the actor resource manager and released when cleared. After the level-enter check-exit
 * scene event, existing badges are cleared and no more are added until the component is enabled
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalDynamicRoot : SceneSingleton<GlobalDynamicRoot>
{
    /// <summary>
    /// Template cloned under this object whenever the picture badge pool has to grow.
    /// </summary>
    public PlayerTitlePanel titleItem;

    /// <summary>
    /// Next free slot in _playerPicTitleList. Entries below it are in use; entries from it on are
    /// spare and get reused before new ones are made.
    /// </summary>
    private int _picTitleIndex = 0;
    private List<PlayerTitlePanel> _playerPicTitleList = new List<PlayerTitlePanel>();
    private List<Transform> _playerAnimTitleList = new List<Transform>();
    private GameObject _cachedGo;
    /// <summary>
    /// Set at the check-exit scene event, blocks AddTitle, and is reset in OnEnable.
    /// </summary>
    private bool _isAddedTitle;

    protected override void Awake()
    {
        base.Awake();
        if (null == titleItem && Global.DEBUG)
        {
            Debug.LogError("GlobalDynamicRoot component not bind");
        }
        _cachedGo = this.gameObject;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    void OnEnable()
    {
        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        // Handlers are only subscribed inside a battle whose config enables titles; otherwise this
        // component stays idle.
        if (false == battleMgr.IsInBattle)
        {
            return;
        }
        SystemGlobalConfig config = SystemGlobalConfigs.GetSystemGlobalConfig(battleMgr.CurBattleSystemType);
        if (config.IsTitle != 1)
        {
            return;
        }
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.PlayerSpawnEvent += OnPlayerSpawn;
        levelMgr.BossAppearEvent += OnBossSpawn;
        levelMgr.LevelSceneEvent += OnLevelSceneEvent;
        _isAddedTitle = false;
    }

    void OnDisable()
    {
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (null != levelMgr)
        {
            levelMgr.PlayerSpawnEvent -= OnPlayerSpawn;
            levelMgr.BossAppearEvent -= OnBossSpawn;
            levelMgr.LevelSceneEvent -= OnLevelSceneEvent;
        }
        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        if (false == battleMgr.IsInBattle)
        {
            return;
        }
        SystemGlobalConfig config = SystemGlobalConfigs.GetSystemGlobalConfig(battleMgr.CurBattleSystemType);
        // Mirrors the OnEnable check so badges are only cleared when OnEnable could have set them
        // up.
        if (null == config || config.IsTitle != 1)
        {
            return;
        }

        // Picture badges are reset through their own Clear and animated ones are released; the
        // index then rewinds so the pooled panels are used again.
        for(int i = 0; i < _playerPicTitleList.Count; i++)
        {
            _playerPicTitleList[i].Clear();
        }
        for(int i = 0; i < _playerAnimTitleList.Count; i++)
        {
            ReleaseTitleGif(_playerAnimTitleList[i]);
        }
        _playerAnimTitleList.Clear();
        _picTitleIndex = 0;
    }

    void OnLevelSceneEvent(LevelSceneEventType eventType)
    {
        if (eventType == LevelSceneEventType.OnLevelEnterCheckExitEvent)
        {
            // The flag is set before Clear so that no later spawn event adds a badge.
            _isAddedTitle = true;
            Clear();
        }
    }

    void Clear()
    {
        // Picture badges are hidden and detached but stay in the list for reuse; animated ones are
        // released and dropped from their list.
        for (int i = 0; i < _playerPicTitleList.Count; i++)
        {
            PlayerTitlePanel titleBar = _playerPicTitleList[i];
            titleBar.gameObject.SetActive(false);
            titleBar.followTarget.Target = null;
        }
        for (int i = 0; i < _playerAnimTitleList.Count; i++)
        {
            ReleaseTitleGif(_playerAnimTitleList[i]);
        }
        _playerAnimTitleList.Clear();
        _picTitleIndex = 0;
    }

    void OnPlayerSpawn(ActorBasicState actor)
    {
        AddTitle(actor);
    }

    void OnBossSpawn(ActorBasicState actor, bool isSpawn)
    {
        if (false == isSpawn)
        {
            return;
        }
        AddTitle(actor);
    }

    void AddTitle(ActorBasicState actor)
    {
        if (_isAddedTitle)
        {
            return;
        }
        Vector3 offset = actor.AttachPoint.GetFollowPos(ActorFollowType.Title_Battle);
        // Example: title level 3 gets an animated badge, and levels 0 to 2 get a picture badge.
        if (actor.TitleLevel > 2)
        {
            AddAnimTtile(actor, offset);
        }
        else
        {
            AddPicTitle(actor, offset);
        }
    }

    void AddPicTitle(ActorBasicState actor, Vector3 offset)
    {
        PlayerTitlePanel titleBar = null;
        // Example: with 3 pooled panels and index 1, panel 1 is reused and the index becomes 2. At
        // index 3 a new panel is cloned and appended, so the list grows to 4.
        if (_picTitleIndex < _playerPicTitleList.Count)
        {
            titleBar = _playerPicTitleList[_picTitleIndex];
        }
        else
        {
            GameObject go = NGUITools.AddChild(_cachedGo, titleItem.gameObject);
            titleBar = go.GetComponent<PlayerTitlePanel>();
            _playerPicTitleList.Add(titleBar);
        }
        titleBar.gameObject.SetActive(true);
        _picTitleIndex++;

        titleBar.SetCharaterTitleInfo(actor.TitleId, actor.TitleLevel, actor.CachedTransform, offset, 0);
    }

    void AddAnimTtile(ActorBasicState actor, Vector3 offset)
    {
        Transform animTitle = GetTitleGif(actor.TitleId, actor.CachedTransform, offset);
        // Null means there was no prefab or the spawn failed, so nothing is tracked.
        if (null != animTitle)
        {
            _playerAnimTitleList.Add(animTitle);
        }
    }

    public Transform GetTitleGif(int titleId, Transform followRoot, Vector3 offset)
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        // The title id leads to a resource id through the title config, then to a prefab through
        // the special config. An empty prefab name means there is no animated badge.
        int resourceId = TitleMgr.GetTitleConfig(titleId).ResourceID;
        ActorSpecialConfig.Config resConfig = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.title, resourceId);
        if (string.IsNullOrEmpty(resConfig.actorPrefab))
        {
            return null;
        }
        // Spawned under this root at the origin. Only a UIFollowTarget moves it onto the actor
        // with the offset; without one it stays put, and a warning is logged with DEBUG on.
        Transform titleSkin = resourceMgr.Spawn(resConfig.actorPrefab, Vector3.zero, Quaternion.identity, _cachedGo.transform, true);
        if (null != titleSkin)
        {
            UIFollowTarget follow = titleSkin.GetComponent<UIFollowTarget>();
            if (null != follow)
            {
                follow.Target = followRoot;
                follow.targetOffset = offset;
            }
            else if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("titleSkin:{0} not bind UIFollowTarget", resConfig.actorPrefab));
            }
        }
        return titleSkin;
    }

    public void ReleaseTitleGif(Transform titleGif)
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        // Null or inactive objects are treated as already released and skipped.
        if (null == titleGif ||
            null == titleGif.gameObject||
            false == titleGif.gameObject.activeSelf)
        {
            return;
        }
        UIFollowTarget follow = titleGif.GetComponent<UIFollowTarget>();
        if (null != follow)
        {
            // The target is cleared before despawning so the returned object stops tracking the
            // actor.
            follow.Target = null;
        }
        resourceMgr.DespawnEx(titleGif, 1);
    }
}
