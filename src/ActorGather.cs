/*
 * Spawns one character actor from an ActorAssemblyInfo and manages what is attached to it: the
 * title, an optional knife with its own effect, an optional pet, and a soul-press effect chosen by
 * stage. Spawn stores the info and gets the actor from the pooled ActorResourceManager. It then
 * sets up the PlayerBinder, spawns the companions, switches the FSMs and controller mode by
 * whether the camp is Player, and applies the soul-press effect. Despawn reverses this: it removes
 * the effects and companions, returns the actor, and clears every field. The other instance
 * methods read _player and _info, so Spawn has to run before them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorGather
{
    /// <summary>
    /// Taken from the ActorBasicStateLite component of the spawned actor; null before Spawn and
    /// after Despawn.
    /// </summary>
    ActorBasicStateLite _player;
    ActorFollow _knife;
    ActorAssemblyInfo _info;       
    /// <summary>
    /// The spawned knife, its effect and the pet are kept so RemoveKnife and RemovePig can hand
    /// them back to the managers that created them.
    /// </summary>
    Transform knife;
    Transform knifeEffect;
    Transform pig;

    public ActorGather()
    {
    }

    public ActorAssemblyInfo Info
    {
        get
        {
            return _info;
        }
    }

    public ActorBasicStateLite Player
    {
        get
        {
            return _player;
        }
    }

    public ActorFollow Knife
    {
        get
        {
            return _knife;
        }
    }

    /// <summary>
    /// Drops every reference so the next Spawn starts from nothing; _info is cleared in place
    /// rather than replaced.
    /// </summary>
    void Clear()
    {
        _player = null;
        _knife = null;
        _info.Clear();

        knife = null;
        knifeEffect = null;
        pig = null;
    }

    /// <summary>
    /// Does nothing before Spawn. Otherwise it places the title at the actor's Title_Safe follow
    /// point, using the sort order stored in the info.
    /// </summary>
    public void UpdateTitle(int titleId, int titleLevel)
    {
        if(_player == null)
        {
            return;
        }

        PlayerBinder playerBinder = _player.GetComponentInChildren<PlayerBinder>();
        if(playerBinder == null)
        {
            if (Global.DEBUG)
                Debug.LogWarning(string.Format("{0} PlayerBinder not bind!", _player.name));
        }
        else
        {                        
            Vector3 titlePos = _player.AttachPoint.GetFollowPos(ActorFollowType.Title_Safe);
            playerBinder.SetCharacterTitle(titleId, titleLevel, _info.SortOrder, titlePos);
        }
    }
    
    public Transform Spawn(ActorAssemblyInfo info, bool isBattleSence = false, int sortIndex = 0)
    {
        _info = info;

        // The prefab name is derived from the character id together with its stage.
        string actorPrefab = MainSceneActorUtil.GetSafePrefabName(_info.CharId, _info.Stage);

        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        Transform actor = resourceMgr.SpawnEx(actorPrefab, _info.ActorPos);
        if (actor == null)
        {
            if(Global.DEBUG)
                Debug.LogWarning(string.Format("actor:id {0},{1} stage ", _info.CharId, _info.Stage));

            return null;
        }

        // A missing ActorBasicStateLite is only logged, and only in debug builds; Spawn carries on
        // afterwards.
        _player = actor.GetComponent<ActorBasicStateLite>();
        if (_player != null)
        {
            _player.InitRendererSortingLayer(info.Camp);
        }
        else
        {
            if (Global.DEBUG)
                Debug.LogError(string.Format("actor:{0} not bind ActorBasicStateLite", actorPrefab));
        }

        // Only Camp.Player counts as the main player; this flag picks the binder call, the FSM set
        // and the controller mode below.
        bool isMainPlayer = _info.Camp == Camp.Player;

        PlayerBinder playerBinder = actor.GetComponentInChildren<PlayerBinder>();
        if(playerBinder == null)
        {
            if (Global.DEBUG)
                Debug.LogWarning(string.Format("{0} PlayerBinder not bind!", actorPrefab));
        }
        else
        {
            // The main player binds with player id 0. Other actors in a battle scene use
            // SetCharacterEx with the caller's sortIndex; outside battle they pass camp, sort
            // order, player id and sync info.
            if (isMainPlayer)
            {
                playerBinder.SetCharacter(_info.Camp, info.SortOrder, 0);
            }
            else
            {
                if(isBattleSence)
                {
                    playerBinder.SetCharacterEx(sortIndex, _info.PlayerId, _info.CharacterSyncInfo);
                }
                else
                {
                    playerBinder.SetCharacter(_info.Camp, info.SortOrder, _info.PlayerId, _info.CharacterSyncInfo);
                }                
            }

            Vector3 titlePos = _player.AttachPoint.GetFollowPos(ActorFollowType.Title_Safe);
            playerBinder.SetCharacterTitle(info.TitleId, info.TitleLevel, _info.SortOrder, titlePos);
        }

        // A KnifeSkinId of 0 means the actor carries no knife.
        if(_info.KnifeSkinId != 0)
        {
            SpawanKnife(_info.KnifeSkinId);
        }

        // Both -1 and 0 mean the actor has no pet.
        if(_info.PetId != -1 && _info.PetId != 0)
        {
            SpawanPig(_info.PetId);
        }

        this.InitCharacterFsm(actor.gameObject, isMainPlayer);

        ActorController controller = actor.GetComponent<ActorController>();

        // The main player is driven by gestures and registered as LevelManager's PlayerController;
        // every other actor is set to manual control.
        if (isMainPlayer)
        {
            controller.ControllMode = ControllMode.Gesture;
            Singleton<LevelManager>.Instance.PlayerController = controller;
        }
        else
        {
            controller.ControllMode = ControllMode.Manual;
        }

        ActorAttachPoint attachPoint = actor.GetComponent<ActorAttachPoint>();
        attachPoint.FixPosition(_info.ActorPos);


        // Passing 0 keeps the SoulPressStage that arrived in the info.
        AddSoulPressEffect(0);

        return actor;
    }

    /// <summary>
    /// Effects, companions and the actor are released only when an actor exists. Companions go
    /// first, while _player still points at the actor. Clear runs in every case.
    /// </summary>
    public void Despawn()
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;

        if (_player != null)
        {
            RemoveSoulPressEffect();
            RemoveKnife();
            RemovePig();

            if(resourceMgr != null)
            {
                resourceMgr.DespawnEx(_player.CachedTransform, 1.0f);
            }
        }

        this.Clear();
    }

    /// <summary>
    /// The current effect is removed first, while the old stage is still stored, so a stage change
    /// replaces the old skin instead of stacking a second one. A non-zero stage is then stored, and
    /// a positive skin id is added one sorting order above the player on its layer.
    /// </summary>
    public void AddSoulPressEffect(int stage = 0)
    {
        RemoveSoulPressEffect();

        if(stage != 0)
        {
            _info.SoulPressStage = stage;
        }

        int skinId = GetSkinId(_info.SoulPressStage);
        if(skinId > 0)
        {
            _player.UpdateActorEffect(skinId, ActorEffectUpdateMode.Add, _player.SortingOrder + 1, _player.SortingLayerName);
        }
    }

    /// <summary>
    /// Shown skin ids pack two values, and dividing by 10000 gives the knife skin id: 30012 gives
    /// 3. Any value below 10000 gives 0 and returns an empty string, which SpawanKnife treats as no
    /// knife.
    /// </summary>
    public static string GetKnifePrefab(int knifeShowSkinId)
    {
        int knifeSkinId = knifeShowSkinId / 10000;
        if (knifeSkinId == 0)
        {
            return string.Empty;
        }
        int knifeResourceId = KnifeMgr.GetKnifeSkinConfig(knifeSkinId).ResourceId;
        string knifePrefab = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.Knife, knifeResourceId).actorPrefab;

        return knifePrefab;
    }

    /// <summary>
    /// A pet id of -1 returns an empty string. A texture id of -1 only raises a warning in debug
    /// builds and is still used for the lookup.
    /// </summary>
    public static string GetPigPrefab(int petId)
    {
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;

        if (petId == -1)
        {
            return string.Empty;
        }
        int petResourceId = petMgr.GetPigTexId(petId);
        if (petResourceId == -1 && Global.DEBUG)
        {
            Debug.LogWarning("PigResoucceId is -1");
        }

        var actor = ActorSpecialConfig.GetResource(ActorSpecialConfig.ResourceType.pig, petResourceId);

        return actor.actorPrefab;
    }

    public static int GetKnifeStageId(int knifeShowSkinId)
    {
        // The remainder after dividing by 10000 is multiplied by 100: 30012 gives 12 * 100 = 1200,
        // which SpawanKnife uses as the knife config id.
        return knifeShowSkinId % 10000 * 100;    // knife index as stage to select knife
    }

    public void SpawanKnife(int knifeShowSkinId)
    {
        string knifePrefab = GetKnifePrefab(knifeShowSkinId);

        if (string.IsNullOrEmpty(knifePrefab))
        {
            return;
        }

        // The knife follows the player through this attach point; without it nothing is spawned.
        ActorAttachPoint attachPoint = _player.transform.GetComponent<ActorAttachPoint>();
        if (attachPoint == null)
        {
            if (Global.DEBUG)
                Debug.LogWarning("actor prefabs must bind actorattackpoint!");

            return;
        }

        //Spawn knife and effect
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        knife = resourceMgr.SpawnEx(knifePrefab, _info.ActorPos);

        ActorFollow follow = knife.GetComponent<ActorFollow>();
        follow.SetActor(_player, attachPoint);
        follow.KnifeId = knifeShowSkinId;
        follow.IsPreview = false;
        follow.type = ActorFollowType.Knife;
        follow.ResetSpriteRender();

        ActorAttachEffectConfig attachConfig = Singleton<ActorAttachEffectConfig>.Instance;
        int stageId = GetKnifeStageId(knifeShowSkinId);
        // The effect config is looked up by the texture of the knife config at the derived stage
        // id. The effect is parented to the follow's knifepos and its localPosition is zeroed so
        // it sits exactly on that point.
        ActorAttachEffectConfig.Config config = attachConfig.GetConfig(KnifeMgr.GetknifeConfig(stageId).Texture);
        knifeEffect = Singleton<EffectManager>.Instance.PlayEffect(config.fxPrefab, follow.knifepos.position, follow.knifepos.rotation, follow.knifepos);
        knifeEffect.localPosition = Vector3.zero;
    }

    public void RemoveKnife()
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;

        // Both the knife and its effect must exist or nothing is removed; the effect is stopped
        // before the knife is returned with a delay of 1.0.
        if (knifeEffect == null || knife == null)
        {
            return;
        }

        Singleton<EffectManager>.Instance.StopEffect(knifeEffect);
        resourceMgr.DespawnEx(knife, 1.0f);
    }

    public void RemoveSoulPressEffect()
    {
        // Works from the stage stored in the info; stage 0 yields skin 0 and returns early.
        int skinId = GetSkinId(_info.SoulPressStage);
        if (skinId == 0)
            return;

        _player.UpdateActorEffect(skinId, ActorEffectUpdateMode.Remove, 0, "EffectFront");
    }

    /// <summary>
    /// The command and control FSMs run only for the main player, and the behavior simulation FSM
    /// only for other actors. Any FSM missing from the object is skipped.
    /// </summary>
    void InitCharacterFsm(GameObject owner, bool isMainPlayer)
    {
        //Disable unrelated states
        PlayMakerFSM fsm = ActionUtils.GetGameObjectFsm(owner, "PlayerCommandFSM");
        if (fsm != null)
        {
            fsm.enabled = isMainPlayer;
        }

        fsm = ActionUtils.GetGameObjectFsm(owner, "PlayerControllFsm");
        if (fsm != null)
        {
            fsm.enabled = isMainPlayer;
        }

        fsm = ActionUtils.GetGameObjectFsm(owner, "PlayerBehaviorSimulateFSM");
        if (fsm != null)
        {
            fsm.enabled = !isMainPlayer;
        }
    }

    /// <summary>
    /// Stage 0 maps to skin 0 with no lookup. Other stages resolve to a soul-press id, then to a
    /// SoulSuppressConfig whose Texture is the skin id.
    /// </summary>
    public static int GetSkinId(int stage)
    {
        if (stage == 0)
        {
            return 0;
        }

        int soulPressId = SoulPressMgr.GetSoulPressId(stage);
        SoulSuppressConfig config = SoulPressMgr.GetSoulSuppressConfig(soulPressId);

        return config.Texture;
    }

    /// <summary>
    /// Follows the same path as SpawanKnife, but with ActorFollowType.Pig and no attached effect.
    /// </summary>
    public void SpawanPig(int petId)
    {
        string pigPrefab = GetPigPrefab(petId);

        if(string.IsNullOrEmpty(pigPrefab))
        {
            return;
        }

        ActorAttachPoint attachPoint = _player.transform.GetComponent<ActorAttachPoint>();
        if (attachPoint == null)
        {
            if (Global.DEBUG)
                Debug.LogWarning("actor prefabs must bind actorattackpoint!");

            return;
        }


        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        pig = resourceMgr.SpawnEx(pigPrefab, _info.ActorPos);

        ActorFollow follow = pig.GetComponent<ActorFollow>();
        follow.SetActor(_player, attachPoint);
        follow.IsPreview = false;
        follow.type = ActorFollowType.Pig;
        follow.ResetSpriteRender();
    }

    public void RemovePig()
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;

        if(pig == null)
        {
            return;
        }

        // The pet is returned with a delay of 0.0, while the knife and the actor pass 1.0.
        resourceMgr.DespawnEx(pig, 0.0f);
    }
}
