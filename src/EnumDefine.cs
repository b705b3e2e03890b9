/// <summary>
/// 排行榜排行类别类型
/// </summary>
public enum RankType
{
    CharacterWinRate = 0,   //胜率
    CharacterPower = 1,     //名将实力
    PlayerPower = 2,        //玩家实力
    PlayerLevel = 3,        //主人等级
    GangBattle = 4,         //武斗场
    None = 5
}

public enum RankUpStage
{
    None,                   //没有解锁
    Start,                  //开始解锁
    ChangeBody              //换体
}

public enum ReactorItemType
{
    Compose,
    Decompose,
    ComposeAndDecompose,
}

public enum ReactorType
{
    Compose,
    Decompose,
}

/// <summary>
/// 完美充值结果
/// </summary>
public enum RechargeSoulBingoResult
{
    Success,                          //成功
    SoulBingoTimesNotEnough,          //没有足够的次数  
    BaseRewardRatioActivityNotOpen,   //没有完美充值活动
}
/// <summary>
/// 刷新姻缘机会信息结果类型
/// </summary>
public enum RefreshDestinyResult
{
    Success,                    //成功 
    NotOpen,                    //系统未开启
    NotEnoughSoulRefresh,       //元宝刷新不足
    NotEnoughTimesRefresh       //次数刷新不足
}

/// <summary>
/// 页面上面刷新商店类型
/// </summary>
public enum RefreshShopType
{
    None,
    Soul,        //元宝商店刷新
    Item,        //道具商店刷新
}

/// <summary>
/// 关系类型
/// </summary>
public enum RelationshipType
{
    BlackList,      //黑名单
    FriendsList     //好友列表
}

/// <summary>
/// 关系玩家信息改变类型
/// </summary>
public enum RelationPlayerInfoChange
{
    CharacterId = 1,            //角色id发生变化   (newValue = characterId, oldValue = 0)
    CharacterStage = 2,         //角色阶段发生变化  (newValue = stage, oldValue = oldStage)
    CharacterGrowth = 3,        //角色成长度发生变化  (newValue = growth, oldValue = oldGrowth)
    PlayerLevel = 4,            //玩家等级信息发生变化  (newValue = 0, oldValue = 0)
    PlayerName = 5,             //玩家名字信息发生变化  (newValue = 0, oldValue = 0)
    OfflineTime = 6,            //玩家上限时间信息发生变化  (newValue = 0, oldValue = 0)
    PlayerVIP = 7,              //玩家vip信息发生变化         (newValue = 0, oldValue = 0)
}

/// <summary>
/// 移除瘤块类型
/// </summary>
public enum RemoveBombType
{
    /// <summary>
    /// Values start at 1, so Soul is 2 and a zero value matches no member; keep the numbers stable
    /// if they are stored or sent.
    /// </summary>
    Replacement = 1,
    Soul    
}

public enum RemoveRelationshipResult
{
    Success,             //移除成功
    NotExist,            //不存对应玩家的数据
    InvalidList,         //不存在存储改关系的队列
    InvalidOperation,    //menuId与操作本身不符
}

/// <summary>
/// 资源加载优先级
/// </summary>
public enum ResourcePriority
{
    Low,
    Normal,
    High,
    /// <summary>
    /// MaxCount is not a priority but the number of real levels (3), usable as an array size; put
    /// new levels before it.
    /// </summary>
    MaxCount
}

public enum RestartOneKeyTrainingResult
{
    Success,
    InsufficientGold, //钱不够
    InsufficientSoul, //元宝不能够
    /// <summary>
    /// The text uses six placeholders: {5} is the wait threshold and {0} to {4} make up the
    /// remaining queue time.
    /// </summary>
    CanNotFinish,     //不够{5}排队立即完成，还要排{0}{1}{2}{3}{4}秒。
    MaxTraining,      //已达到最大训练，不能进行一键训练
    InvalidState      //角色状态不对（弹窗提示：【%1】状态不对）
}

/// <summary>
/// 一键培养结果类型
/// </summary>
public enum StartOneKeyTraningResult
{
    Success,
    OneKeyTrainingNotOpen,    //一键培养尚未开启
    NotStartTraining,         //没有在一键训练
    Training,
    InsufficientSoul, //元宝不足
}
public enum StartTrainingResult
{
    Success,
    SystemNotOpen,     //系统尚未开启
    InsufficientGold,  //铜钱不足
    OtherTraining,     //该名剑正在训练，无法请求训练指导
    Training,          //该名剑正在训练中，无法请求训练
    MaxTraining,       //一方达到最大训练无法请求训练
    InvalidState       //筋骨异常的角色无法训练
}

/// <summary>
/// None is 0, so a zero-initialised field means no restraint; Human, Hun and XuQuan follow as 1, 2
/// and 3.
/// </summary>
public enum Restrain
{
    None = 0,
    Human,
    Hun,
    XuQuan
}

/// <summary>
/// 角色类别
/// </summary>
public enum RolesType
{
    /// <summary>
    /// The lowercase member names are part of the enum as declared; values begin at 1, so 0 is not
    /// a valid role type.
    /// </summary>
    character = 1,     //角色
    monster = 2,       //怪物
}

/// <summary>
/// 场景效果作用目标
/// </summary>
public enum SceneAffectTarget
{
    Teammates,         //队友
    AllEnemies,        //所有敌人
    AllActor,          //所有角色
}

/// <summary>
/// Max is a count marker (10), not a scene; add new scenes before it.
/// </summary>
public enum SceneType
{
    Home,
    Prepare,
    BattleScene,
    Arena,
    Butterfly,
    MemoryRoad,
    GangBattle,
    TopArena,
    Escort,
    Warriors,
    Max
}

/// <summary>
/// 横屏方向
/// </summary>
public enum ScreenLandscapeDirectory
{
    /// <summary>
    /// The values 3 and 4 are set explicitly rather than counted from 0, so keep them as they are
    /// when editing.
    /// </summary>
    LandscapeRight = 3,
    LandscapeLeft = 4,
}

public enum SelectState
{
    UnSelect,
    Select,
    Limit
}

/// <summary>
/// 出售道具结果
/// </summary>
public enum SellItemResult
{
    Success,                  //成功
    InvalidItemId,            //非法道具
    SellAmountTooLarge,       //出售数量过多
    SellAmountTooSmall,       //出售数量过少
    ExceedMaxGold,            //超出金币拥有最大值
}
public enum ServerGroupType
{
    Recommend,           //推荐
    Common,              //普通
    SpecialVersion       //特殊版本
}

/// <summary>
/// 服务器状态类型
/// </summary>
public enum ServerState
{
    Normal,          //正常
    Busy,            //繁忙
    Stop             //维护
}

/// <summary>
/// 角色性别类型
/// </summary>
public enum SexType
{
    Man,   //男
    Woman  //女
}

/// <summary>
/// 店铺类型
/// </summary>
public enum ShopType
{
    /// <summary>
    /// Value 6 is skipped between RankingShop and WorldBossShop; code that loops over a range of
    /// ids must expect the gap.
    /// </summary>
    PuyuanShop = 1,         //普通店铺
    ArenaShop = 2,           //竞技场商店
    GangShop = 3,            //武斗场商店
    SoulTrialShop = 4,       //古道试炼商店
    RankingShop = 5,         //排行榜
    WorldBossShop = 7,       //群雄商店
    CharacterShop = 8,       //名将商店
    WeaponShop = 9,          //武器商店
    MaterialShop = 10,       //材料商店
    GirlShop = 11,           //姻缘商店
    OtherShop = 12,          //其它
}

/// <summary>
/// 技能贴条的方向，+-45是其他方向
/// </summary>
public enum SkillDirection
{
    /// <summary>
    /// None is 0, so a default value means no direction; the listed directions are 1 to 4.
    /// </summary>
    None = 0,     
    Left,         
    Right,        
    Up,
    Down
}

public enum SkillPhaseFinishCondition
{
    AnimatorIsEnd,                    //动画播放完成
    TimeOut,                          //时间到了
    IsHit,                            //命中
    IsHitExcludeSubHit,               //命中，排除子段
    IsHurt,                           //被攻击
    IsHitAndAnimatorIsEnd,            //命中，并且动画播放完成
    IsHitExcludeSubHitAndAnimatorIsEnd,//命中，排除子段，并且动画播放完成
}

public enum SkillPreviewSpawnPos
{
    Middle,  //预览技能的实体生成到中间
    Left,    //预览技能的实体生成到左边
}

public enum SkillState
{
    Ready,
    Cooling,	  //技能冷却
    NotEnoughMp,  //技能蓝量不足
}

public enum SkillStyle
{
    /// <summary>
    /// Starts at 1, so a zero value is no style; Assist is 4.
    /// </summary>
    LRSlide = 1,         //左右滑动
    UpSlide,             //上滑
    DownSlide,           //下滑
    Assist
}


public enum SkillTipsType
{
    PassiveSkill,             //被动技能（2008生命强化，比如）
    SoulResonance,            //玄羽共鸣（助……“生命强化”（最大生命值+XX%,
    SkeletonSkill,            //骨骼技能（这个技能不能被打断，剩余时间10s）
}

public enum SoulAbilityChange
{
    None,                 //无变化
    Active,               //激活了一个技能
    LevelUp,              //技能升级了
    LimitChange,          //技能上限变化
}

/// <summary>
/// soulAbility效果类型
/// </summary>
public enum SoulAbilityEffectType
{
    Buff = 1,
    PassiveSkill,
    AssistPassiveSkill,   //辅助技能的被动技能增加
}

public enum SoulPressChangeType
{
    Upgrade,   //升级
    Breach,    //突破
    EquipSkillWear,
}

public enum SoulPressUpResult
{
    Success, //成功到达
    StageNotEnough, //阶段不足
    ItemNotEnough, //道具不足
    MaxLevel, //达到最大级
    NotOpen, //系统未开启
    InvalidSoulPress, //非法的沙漏
}

public enum SoulResonanceState
{
    Disable,
    Enable
}

public enum SoulTrialFailType
{
    Success,                        //开启古道试炼，挑战成功
    Invalid,                        //开启古道试炼，挑战失败，不合法
    InSoulTrial,                    //当前在处于试炼状态
    /// <summary>
    /// %s in the text is filled with a percentage, and at least three chosen characters must be
    /// above it.
    /// </summary>
    HpNotEnough,                    //因为当前选择出战的角色中生命值大于%s%的角色数量不足3个，无法开始古道试炼
    InvalidSoulTrialType,           //非法的试炼类型
}

public enum SoulTrialGlobalState
{
    Invalid, //非法的状态
    Initial, //初始的状态
    InTrial, //正在挑战
    PassAll, //已经挑战过了全部层
}

/// <summary>
/// 古道试炼状态
/// </summary>
public enum SoulTrialState
{
    Prepare,       //准备阶段
    Ready,         //已经开启，准备挑战
    Reward,        //获取宝箱阶段
}

public enum SpeakerType
{
    System,      //系统
    Self,        //自己
    OtherPlayer  //对方玩家
}

/// <summary>
/// StartAdvanceTrialResult
/// </summary>
public enum StartAdvanceTrialResult
{
    //战斗开始成功
    Success,
    //武道系统未解锁
    SystemLocked,
    //请先完成当前的活动/关卡/无限挑战再开始这个活动
    InAdvanceTrialIgnored,
    //没剩余挑战次数
    NoTimes,
    //未知的BOSS ID
    InvalidBoss,
    //BOSS没有解锁
    BossLocked,
    //BOSS已经通关
    BossPassed,
}

public enum StartDestinyResult
{
    Success,    //开始天赐任务成功 
    NotOpen,    //系统尚未开启 
    HealthNotEnough,    //体力不足 
    LevelNotEnough,     //等级不足（没有解锁）
    CharacterLock,      //锁定角色，体力不足
    IsFinished,         //当天已经完成了挑战
    InFighting,         //正在进行其他战斗
    DifficultyIsLocked, //难度 锁定
    DifficultyNotPassed,//难度未通关
    VipNotEnough,       //vip等级不足
}

/// <summary>
/// StartGangActivityResult
/// </summary>
public enum StartGangActivityResult
{
    //战斗开始成功
    Success,
    //武斗场位解锁
    ActivityNotOpen,
    //剩余挑战次数为0，无法开始新的一场武斗
    ActivityAlreadyFinished,
    //没剩余对战次数
    NotEnoughChanllengeChance,
    //CD中
    ActivityInCD,
    //有其他人正在武斗，请稍后再开始挑战
    OtherInBattle,
    //有自己正在武斗中，无法开始另外一场
    AlreadyInBattle,
    //处于加入江湖的保护时间内
    InJoinGangProtectionTime,
}
public enum StartLevelResult
{
    Success,
    NoStamina,           //体力不足
    InMissionIgnored,    //正在执行的任务未完成
    InvalidLevel,        //非法的关卡
    LevelLocked,         //关卡没有开放
}

public enum StartLotteryResult
{
    Success,
    Free,              //免费抽奖
    NotGold,           //银币不足
    NotSoul,           //元宝不足
    NotOpen,           //系统未开启
    SpecialNotOpen,    //此抽奖尚未开启
    TodayTimesLimit,   //当日转盘次数已达上限
}
public enum StartManyTrainingResult
{
    Success,
    NoVIPPrivilege, //vip等级不足
    NoPrivilegeCard,//特权卡不足
    InsufficientGold, //钱不够
    InsufficientSoul, //元宝不能够
    Training,      //角色正在训练中
    OtherCharacterTraining,     //该名剑正在训练，无法请求训练指导
    InvalidState   //角色状态不对（弹窗提示：【%1】状态不对）
}
public enum StartMemoryRoadResult
{
    Success,
    NoTimes,           //没有挑战的次数了
    InMemoryRoadIgnored,    //正在执行的任务未完成
    InvalidMemoryRoad,        //非法的追忆之路
    MemoryRoadLocked,         //追忆之路没有开放
}
public enum StartUnlimitResult
{
    Success,
    InUnlimitIgnored,    //正在执行的无限挑战未完成
    InvalidUnlimit,      //非法的无限
    CostItemNotEnougn,   //消耗的道具不足
}

/// <summary>
/// 支援角色状态变化类型
/// </summary>
public enum SupportCharacterChangeType
{
    None,   //无变化
    Remove, //移除
    Update, //更新
    Add,    //增加
}
public enum SupportOperationResult
{
    Supporting, //在支援时间内，要等待结束
    NotSupporting, //没人支援此角色
    InSupportCD, //并肩作战CD时间
    Success, //成功
}
public enum SweepResult
{
    Success,               //成功扫荡
    SweepTicketNotEnough,  //扫荡券不足
    SoulNotEnough,         //元宝不足
    VipLvLess,             //vip等级不够
}

/// <summary>
/// 滑动方向
/// </summary>
public enum SwipeDirection
{
    Right,
    Left,
    Up,
    Down,
    None
}

public enum SystemBuffType
{
    GroundHotSpring = 1,      //平地热泉buff
    SkyHotSpring = 2,          //减半 温泉buff
    PassiveSkill = 3,          //被动技能
    Girl = 4,                  //姻缘
    DeathPower = 5,            //鬼力强化
    SpecialTraining = 6,       //专属训练
    SoulResonance = 7,         //玄羽共鸣
}

/// <summary>
/// 系统类型
/// </summary>
public enum SystemType
{
    /// <summary>
    /// Values are explicit and not contiguous: 45, 52 to 54, 56, 57 and 62 are unused, and
    /// StaticBlood (55) sits out of numeric order. Look up a value by number, never by its position
    /// in the list.
    /// </summary>
    None = 0,
    Destiny = 1,
    Soultrial = 2,
    Discovery = 3,
    Levels = 4,
    Achievement = 5,
    Gm = 6,
    Lottery = 7,
    HotSpring = 8,
    Shop = 9,
    Mail = 10,
    Sign = 11,
    Character = 12,
    Cook = 13,
    Girls = 14,
    Train = 15,
    Equip = 16,
    GangInstance = 17,
    Arena = 18,
    Butterfly = 19,
    Exchange = 20,
    Million = 21,
    SoulAbility = 22,
    DailyTask = 23,
    Gang = 24,
    Chat = 25,
    Camp = 26,
    Login = 27,
    DeathPower = 28,
    Items = 29,
    SpecialTraining = 30,
    LoginReward = 31,
    LimitArena = 32,
    Recharge = 33,
    Ranking = 34,
    Vip = 35,
    LimitTimeChallenge = 36,
    MemoryRoad = 37,
    Reactor = 38,
    SoulResonance = 39,
    Unlimit = 40,
    VipWelfare = 41,
    GangBattle = 42,
    ExceedGrowth = 43,
    TopArena = 44,
    AdvanceTrial = 46,
    SpecialShop = 47,
    FunAsk = 48,
    SoulPress = 49,
    Escort = 50,
    StaticBlood = 55,
    Retrieve = 51,
    WorldBoss = 58,
    SoulSkeleton = 59,
    RechargeRank = 60,
    Crush = 61,
    Warriors = 63,
    Trial = 64,
    HongBao = 65,
    Kniefe = 66,
    Title = 67,
    Pet = 68,
    Archive = 69,
    VipRechargeCommodity = 70,
    Explore = 71,
    BengYuZhiLi = 72,
    /// <summary>
    /// From 150 the ids jump to a separate block, and shop entries start again at 200.
    /// </summary>
    Challenge = 150,
    Bag = 151,
    AssistSkill = 152,
    GameSetting = 153,
    GangBag = 154,
    Strategy = 155,
    MonthCardMgr = 156,
    GrowthCardMgr = 157,
    Develop = 158,
    Share = 159,
    FriendRelationship = 160,
    MobilePhone = 161,
    OldPlayerCamp = 162,
    /// <summary>
    /// None1 to None4 hold ids 163 to 166 so the later values stay fixed.
    /// </summary>
    None1 = 163,
    None2 = 164,
    None3 = 165,
    None4 = 166,
    ChrageActivve = 167,
    NewContinueChargeDay = 168,
    RebatePlan = 169,
    NewRechargeWelfare = 170,
    New7Day = 171,
    ZuixinNewContinueChargeDay = 172,
    ArenaShop = 200,
    GangShop = 201,
    SoulTrialShop = 202,
    RankingShop = 203,
    WorldBossShop = 204,
    WarriorsSuperStart = 205,
    TrialShop = 206,
}

public enum TicketType
{
    /// <summary>
    /// Ticket kinds use item-style ids, 5121 to 5123, not small indices; a cast from 0 matches no
    /// member.
    /// </summary>
    Normal = 5121,       //普通券
    Special = 5122,      //特殊券
    Million = 5123,      //百万礼包 记录抽奖信息
}

public enum TimeType
{
    Unscaled,    //unity接口Time.unscaledTime();
    Scaled,      //unity接口Time.time
    Fixed,       //Time.fixedTime
}

/// <summary>
/// 称号变化类型
/// </summary>
public enum TitleChangeType
{
    None,
    Buy,         //购买
    Activate,    //激活
}

public enum TitleEntranceType
{
    None,
    Festival,
}

public enum TitleMainGroup
{
    Achievement,
    Festival,
    Overview,
    None
}

public enum TitleOverViewType
{
    Overview,
    Lable,
    Pic,
    Effect,
    Anim,
}

public enum TitlePanelType
{
    AchievePanel,
    FestivePanel,
    Overview,
    None
}

/// <summary>
/// 训练宝箱类型
/// </summary>
public enum TrainingBoxType
{
    None,
    Bomb,
    Multiple,
    Level,
}

public enum UIGroupType
{
    Main,
    Battle,
    PVP3,
    GlobalShared,
    BattleShared,
    Login,
    WorldBoss,
    IchigoTrial,
    /// <summary>
    /// Count is the number of groups (8), not a group; add new groups before it.
    /// </summary>
    Count
}

public enum UISceneType
{
    Login,
    Main,
    Battle,
    Global,
    /// <summary>
    /// Max is a count marker (4); add new UI scenes before it.
    /// </summary>
    Max
}

public enum UpGradeResult
{
    Success,
    NotOpen,             //系统未开启
    MaxLevel,            //达到最大级
    CharacterLocked,     //角色未解锁
    NotMaterial,         //材料不足
    InvalidStaticBlood,
}

public enum UpgradeSoulAbilityResult
{
    Success,
    NotActive,           //未激活
    WeaponNotEnough,     //武器不足
    GoldNotEnough,       //金币不足
    SkillPointNotEngough,    //技能点不足
    NoPriviligeCard,     //无特权卡
    None,
}

public enum UseSkillReult
{
    Success,
    NotOpen,
    MaxCount,
}

public enum ValueChangeType
{
    Absolute = 0, //绝对值改变
    Relative = 1, //相对值改变
}
public enum WeaponType
{
    Silence,
    Sword,
    Unarmed,
}
public enum WearResult
{
    Success,
    SystemLock,
    NotActive,
    AlreadyDischarge,
    TitleNotExist,
}
/// <summary>
/// 参拜操作的反馈结果
/// </summary>
public enum WorshipOpertaionResult
{
    /// <summary>
    /// Unlike most result enums here, Success is last (4), so a default 0 means NoWorshipTime, not
    /// success.
    /// </summary>
    NoWorshipTime,  //没有可以参拜的次数了
    AlreadyWorshiped,   //已经被参拜过了
    JobHigherThanPlayer, //参拜者的职位比被参拜高
    InvalidMember,      //非法的帮众
    Success,            //请求成功
}

public enum chongwuType
{
    Knife,
    Pig,
}

public enum iTweenFSMType
{
    all,
    move,
    rotate,
    scale,
    shake,
    position,
    value,
    look,
}

/// <summary>
/// Flags live in the top byte (bits 24 to 26), which leaves the low 24 bits free for other data in
/// the same int; FlipX | Rot90 is 0x05000000.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
    None = 0x00000000,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000,
}
