/*
 * Plain data structs shared across game systems, plus the channel SDK contract, enums for time
 * precision, system operations, character selection and investment results, and string constants
 * for sorting layers and tags. Most of the structs are marked Serializable so Unity can save them
 * as fields of components and assets; RechargeResult, SyncPlayer and the two SystemCampParam
 * structs are not.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct ResonanceGroupLevel
{
    public int skillLevel;
    public int buffLevel;
}

[System.Serializable]
public struct SkillSign
{
    public int backColorId;
    public int descId;
}

/// <summary>
/// 充值结果
/// </summary>
public struct RechargeResult
{
    public string orderId;
    public int commodityId;
    public float currencyAmount;
    public bool isSuccess;
}

[System.Serializable]
public struct RevealItem
{
    public int id;
    public int count;
}

[System.Serializable]
public struct RewardItem
{
    public int itemId;
    public int itemCount;
}

/// <summary>
/// 渠道SDK接口
/// </summary>
public interface SDKConnectorInterface
{
    void Init();
    void Login(string customparams);
    void Logout(string reason);
    void Exit();
    void ReleaseResource();
    string GetChannelLabel();
    void Pay(int total, int productId, string unitName, int count, string callbackInfo, string callbackUrl);
    void ShowUserCenter();
    bool CanPurchase();
    int GetPlatform();
    string GetNickName();
    void StartListener();
    void EndListener();
    /// <summary>
    /// The voice callbacks take raw strings, a JSON result, a volume value and an error message, so
    /// parsing is left to the implementation.
    /// </summary>
    void VoiceSpeechResult(string json);
    void VoiceListenVolumChange(string value);
    void VoiceSpeechError(string error);
    void ShimingCheck4399();
    string getIsNeedAndroid();
}

[System.Serializable]
public struct ShakeArguments
{
    public float duration;
    public float frequency;
    /// <summary>
    /// Amplitude is a Vector3, so each axis can shake by a different amount.
    /// </summary>
    public Vector3 amplitude;
}

[System.Serializable]
public struct SignRewardItem
{
    public int itemId;
    public int itemCount;
    public int vipLv;
    public int multiply;
}

[System.Serializable]
public struct SkillDescription
{
    public int name;
    public int desc;
    public int skillId;
}

[System.Serializable]
public struct SkipUpInfo
{
    public int minLev;
    public int maxLev;
    public int rate;
}

/// <summary>
/// The values are const, so they are copied into each caller at compile time; a change here only
/// reaches other assemblies once they are rebuilt.
/// </summary>
public static class SortingLayers
{
    public const string ACTOR_BACK = "ActorBack";
    public const string ENEMY = "Enemy";
    public const string PLAYER = "Player";
    public const string ACTOR_FRONT = "ActorFront";
    public const string EFFECT_FRONT = "EffectFront";
}

[System.Serializable]
public struct StageUpNeed
{
    public int characterId;
    public int relativeType;
    public int strId;
}

public struct SyncPlayer
{
    public PlayerSyncInfo player;
    public CharacterSyncInfo character;
}

[System.Serializable]
public struct SystemItem
{
    public SystemType systemType;
    /// <summary>
    /// A List is a reference type, so copies of a SystemItem share one list, and a change made
    /// through one copy shows in all of them.
    /// </summary>
    public List<SceneType> sceneTypeList;
    public PanelType panelType;
    public bool isExclusive;
}

[System.Serializable]
public struct TopArenaRule
{
    public int maxSuperCaptain;
    public int maxCaptain;
    public int maxCommon;
}

[System.Serializable]
public struct TrainingBuff
{
    public int buffId;
    public float maxPercent;
}

[System.Serializable]
public struct TrainingBuffMaxLv
{
    public int buffId;
    public int maxLv;
}

/// <summary>
/// Underlying values run 0 to 3 in declaration order (Day 0, Hour 1, Minute 2, UseLowestPrecision
/// 3), so reordering the members changes any stored or compared number.
/// </summary>
public enum TimePrecision
{
    Day = 0,    //3天0小时0分0秒，无用数据将被移除
    Hour,       //3天0小时，无用数据将被移除
    Minute,     //3天0小时0分0秒，默认精度在天级
    UseLowestPrecision  //使用允许的最低精度
}



/// <summary>
/// SystemCampParam and SystemCampParamExtend have the same two int fields but are distinct types,
/// so one cannot be assigned to the other without copying condition and value by hand.
/// </summary>
public struct SystemCampParam
{
    public int condition;
    public int value;
}

public struct SystemCampParamExtend
{
    public int condition;
    public int value;
}
/// <summary>
/// NONE is 0 and the six operations follow as 1 to 6, so MAX is 7 and equals the number of members
/// before it, which fits it for sizing arrays indexed by this enum.
/// </summary>
public enum SystemOperationType
{
   NONE = 0,
        GirlMeet,       //姻缘相会
        GirlLink,       //姻缘缘分
        Shopping,       //高天买
        Lottery,        //高天抽奖
        Sign,           //每日签到 
        MillionLuck,    //百万礼包 
    MAX 
}


[System.Serializable]
public struct TagNamePair
{
    public string tag;
    public string name;

}

[System.Serializable]
public struct TargetSystem
{
    /// <summary>
    /// systemType is a plain int here rather than SystemType as in SystemItem, so a cast is needed,
    /// and any int can be stored, even one with no named member.
    /// </summary>
    public int systemType;
    public int param1;    //附加参数
    public int param2;    //附加参数
    public int param3;    //附加参数
}

/// <summary>
/// Same layout as TargetSystem with one more extra parameter, param4; the two types do not convert
/// into each other.
/// </summary>
[System.Serializable]
public struct TextTargetSystem
{
    public int systemType;
    public int param1;    //附加参数
    public int param2;    //附加参数
    public int param3;    //附加参数
    public int param4;    //附加参数
}


public enum SelectCharacterShowType
{
    ShowAllHideUsedLimit = 0, //展示所有的角色，隐藏被使用和被限制的角色
    ShowUnlockHideUsedLimit, //展示解锁的的角色，隐藏被使用和被限制的角色
    ShowUnlockUsedHideLimit, //展示解锁的的角色，已上阵的要展示，隐藏被限制的角色
    ShowUnlockUsedLimit,     //展示解锁的的角色，限制的角色，已使用的角色都要展示
}


public enum TouZiResult
{
    Success,
    SoulNotEnough,            //元宝不足
    VipNotEnough,              //vip等级不足
}

public static class Tag
{
    public const string GAME_MANAGER= "GameManager";
    public const string MAIN_RESOURCE_CONFIG = "MainResourceConfig";
    public const string BATTLE_RESOURCE_CONFIG = "BattleResourceConfig";
    public const string ATTACK_COLLIDER = "AttackCollider";
    public const string HURT_COLLIDER = "HurtCollider";

    //MotionSyncManager接入的节点
    public const string ROOT_MOTION = "RootMotion";

    public const string BOSS_HP_BAR = "BossHpBar";

    public const string PLAYER = "Player";
    public const string ENEMY = "Enemy";

    public const string ATTACK_EFFECT_NODE = "EffectNode";
    public const string ACTOR_ATTACH_NODE = "AttachNode";
    public const string MISSILE_NODE = "MissileNode";
  

    public const string PLAYER_SPAWN_POINT = "PlayerSpawnPoint";
    public const string BattleZoneCollider = "BattleZoneCollider";
    public const string UI_ROOT = "UIRoot";
    public const string UI_NO_HIDE = "UINoHide";
    public const string UI_CAMERA = "UICamera";
    public const string INTERACT_NODE = "InteractNode";
    public const string SCENE_ROOT = "SceneRoot";

    //实例化GlobalUIPanel Group作为父节点
    public const string GLOBAL_UI_ROOT = "GlobalUIRoot";
}
