using UnityEngine;
//中心化的一些Enum的集合，考虑到强类型，或者通用扩展？还是不需要整个的集合都放到一起
//暂时想不出Enum设计的应用场景，Get区间，判断是否属于彼此，类型扩展？


public enum ActiveResult
{
    /// <summary>
    /// Success is 0, so a default or uninitialised ActiveResult reads as Success.
    /// </summary>
    Success,
    SystemLock,
    NotActive,
    AlreadyActive,
    ArchiveNotExist
}
public enum AdaptiveMachine
{
    /// <summary>
    /// 不管版
    /// </summary>
    None,
    /// <summary>
    /// 苹果
    /// </summary>
    IphoneX,
    /// <summary>
    /// vivo
    /// </summary>
    VivoX21,
}

//枚举职业
public enum ActorEffectCategory
{
    Soulpress,
    Knife,
};

public enum BattleSystemType
{
    /// <summary>
    /// All values are implicit, from None = 0 to Explore = 17. Adding a mode at the end keeps the
    /// existing numbers, but inserting one earlier shifts every mode after it.
    /// </summary>
    None,
    /// <summary>
    ///命运
    /// </summary>
    Destiny,

    /// <summary>
    /// 过关斩将后，再爬塔天气
    /// </summary>
    SoulTrial,

    /// <summary>
    /// 副本
    /// </summary>
    Mission,

    /// <summary>
    ///  切磋
    /// </summary>
    Arena,
    /// <summary>
    /// 尸魂界蝴蝶朽木露琪亚
    /// </summary>
    Butterfly,
    /// <summary>
    /// 公会活动
    /// </summary>
    GangActivity,

    LimitArena,
    /// <summary>
    /// 虚夜宫
    /// </summary>
    MemoryRoad,
    /// <summary>
    /// 无限城露琪亚
    /// </summary>
    Unlimit,
    /// <summary>
    /// 公会战！
    /// </summary>
    GangBattle,

     /// <summary>
     /// 最强竞技场
     /// </summary>
    TopArena,

    /// <summary>
    /// 进阶试炼
    /// </summary>
    AdvanceTrial,

    /// <summary>
    /// 护送
    /// </summary>
    Escort,

    /// <summary>
    /// 世界Boss
    /// </summary>
    WorldBoos,

     /// <summary>
     /// 屠平凡
     /// </summary>
    Warriors,
    /// <summary>
     /// 一护试练
     /// </summary>
     IchigoTrial,
    
    /// <summary>
    /// 探索
    /// </summary>
    Explore
}

public enum BuffUpdateType
{
    Add,
    Remove,
    Reset
}

public enum BuyTitleResult
{
    /// <summary>
    /// Success is 0 and is also the default value of this enum.
    /// </summary>
    Success,
    SystemLocked,
    SoulNotEnough,
    NotSell
}

public enum ChangeType
{
    /// <summary>
    /// 等级提升
    /// </summary>
    Upgrade,

    /// <summary>
    /// 升阶
    /// </summary>
    Breach,

    /// <summary>
    /// TotalStar, Setting and ChracterChage take 2, 3 and 4 after Upgrade and Breach.
    /// </summary>
    TotalStar,
    Setting,
    ChracterChage,

}

/// <summary>
/// 改变类型枚举  添加 觉醒
/// </summary>
public enum CharacterChangedType
{
    /// <summary>
    /// 添加角色库存卡片
    /// </summary>
    Add,
    /// <summary>
    /// 解锁角色库存卡片
    /// </summary>
    Unlock,
    /// <summary>
    /// 角色库存卡片阶数提升
    /// </summary>
    StageUp,
    /// <summary>
    /// 解锁超阶
    /// </summary>
    ExceedGrowth,

    /// <summary>
    /// 觉醒（共鸣皮肤）
    /// </summary>
    StaticBlood,

    /// <summary>
    /// 永恒魔导书解锁
    /// </summary>
    BengYu,

}

/// <summary>
/// 称号的已激活,可激活,可佩戴,未解锁,已装备(同一时间只能佩戴一个)状态
/// </summary>
public enum CondtionTitleStatus
{
    /// <summary>
    /// The values run from 0 to 3 in the order written. Reordering them changes each member's
    /// number.
    /// </summary>
    UnActivate,

    CanActivate,

    Discharge,

    CanWear,
    //装备还在cmsCharacter装配
}

public enum CommodityType
{
    /// <summary>
    /// Numbering starts at 1, so default(CommodityType), which is 0, matches no member.
    /// </summary>
    MonthCard = 1,//月卡
    PermanentMonthCard = 2,//终身月卡
    GrowthCard = 3,//成长基金
    Normal = 4,//普通商品
    Privilege = 5,//特权
    RechrageAvtive = 6,//充值活动
    MutiRechrage = 7, //每日多元化充值
    VipRechargeVommodity = 8, //vip充值
    Title = 9 //称号
}

/// <summary>
/// 小活动的提示界面  类型
/// </summary>
public enum CampEntranceType
{
    /// <summary>
    /// Members count up from 0, so newContinueChargeDay is 13, rechargeWelfare is fixed at 15, and
    /// 14 is left unused. Adding two members above rechargeWelfare would give newContinueChargeDay
    /// the value 15 as well, and C# accepts that duplicate without error.
    /// </summary>
    None,
    /// <summary>
    /// 常规样式
    /// </summary>
    Normal,
    /// <summary>
    /// 老用户回归
    /// </summary>
    OldPlayer,
    /// <summary>
    /// 超值礼包
    /// </summary>
    LimitCharge,
    /// <summary>
    /// 限定特秋秋
    /// </summary>
    RechargeLimit,
    /// <summary>
    /// 连续充值好葸
    /// </summary>
    RechargeDaysGold,
    /// <summary>
    /// 活动充值汤圆
    /// </summary>
    Crush,
    /// <summary>
    /// 红包
    /// </summary>
    HongBao,

    /// <summary>
    /// 活动充值
    /// </summary>
    CampSpecil,

    /// <summary>
    /// 十连抽充值红宝石
    /// </summary>
    newRechargeLimit,

    /// <summary>
    /// 超值礼包
    /// </summary>
    newLimitCharge,

    /// <summary>
    /// 连续充值好葸
    /// </summary>
    newRechargeDaysGold,

    /// <summary>
    /// 连续充值贺喜
    /// </summary>
    newContinueCharge,

    /// <summary>
    /// 天天充值3
    /// </summary>
    newContinueChargeDay,

    /// <summary>
    /// 天天充值2
    /// </summary>
    rechargeWelfare = 15,

    /// <summary>
    /// 天天充值1（2类型），投资饭粒，返粒粒类型(3)
    /// </summary>
    rechargeBigGift,
    //投资返利
    /// <summary>
    /// 战力返利
    /// </summary>
    zhanlifanli,
    /// <summary>
    /// touzifanli is 18 because it follows rechargeWelfare = 15, rechargeBigGift = 16 and
    /// zhanlifanli = 17.
    /// </summary>
    touzifanli,

    /// <summary>
    /// 折扣大礼包
    /// </summary>
    discountedBigGift,

    /// <summary>
    /// 最新活动天天充值3
    /// </summary>
    zuixinnewContinueChargeDay,

    //老夫返利
    laofufanli
}


/// <summary>
/// 这些枚举都一个个的，到底有没有什么用呢？

/// 类型切换策略的ID，重用分支
/// </summary>
public enum CampSubPanelType
{
    /// <summary>
    /// These values are separate from CampEntranceType's. Here rechargeWelfare is 10 and touzifanli
    /// is 11, but there they are 15 and 18, so casting between the two enums does not match members
    /// by name.
    /// </summary>
    None,
    //荣耀
    SingleReward,
    MultipleReward,
    SingleExchange,
    MultipleExchange,
    Ranking,
    Announcement,
    //组队赛专用
    System,
    SpecialExchange,//圣诞节的换显示+获得内容两个功能再加上滑动

    //角色立绘简介
    CharViewReward,
    //永冻天天充值
    rechargeWelfare,
    //投资返利
    touzifanli,
    //战力返利
    zhanliFanLi,
    //折扣参展
    NewDiscount,
    //老夫返利
    laofuFanLi
}

/// <summary>
/// 活动列表专用枚举 紧急基金
/// </summary>
public enum CampType
{
    /// <summary>
    /// Every value is explicit, so order does not matter. MoreChrage is 9 even though it sits in
    /// the 20000 block.
    /// </summary>
    None = 0,

    Pay = 1,
    Consume = 2,
    Exchange = 3,
    Login = 4,
    VipLevel = 5,
    Announcement = 6,//公告
    Ranking = 7,//公会站排名
    CostPower = 8,

    //单次发奖活动
    /// <summary>
    /// 副本奖励提升
    /// </summary>
    FightReward = 100,
    /// <summary>
    /// 使用蝴蝶的数量
    /// </summary>
    ButterflyCount = 101,
    /// <summary>
    /// 烹饪额外暴击 RollPoint = 1。 其余没用到
    /// </summary>
    CookExtraProfit = 102,
    /// <summary>
    ///  每日免费刷新 	RollPoint = 1
    /// </summary>
    ShopFreeRefresh = 103,
    GangBagDiscount = 104,
    GangBagBuyTimes = 105,
    ShopDiscount = 106,
    LotteryDiscount = 107,
    ArenaBuyTimesCostDiscount = 108,
    SpecialTrainingBombDiscount = 109,
    /// <summary>
    /// 充值基础奖励倍数
    /// </summary>
    RechargeBaseRewardRatio = 110,

    /// <summary>
    /// 随机选一个奖励  旧荣耀的变种
    /// </summary>
    RandomReward = 111,

    /// <summary>
    /// 连续登陆
    /// </summary>
    LoginContinue = 112,


    OldPlayerPay = 10001,
    OldPlayerLogin = 10002,
    Crush = 10006,
    //充值有礼
    RechargeLimit = 20001,
    LimitCharge = 20002,
    RechargeDaysGold = 20003,
    HongBao = 20004,

    //战力有礼
    /// <summary>
    /// 战力小于目标返利
    /// </summary>
    CharacterPower = 20005,
    /// <summary>
    /// 战力大于目标返利同时充值
    /// </summary>
    CharacterPowerRecharge = 20006,
    /// <summary>
    /// 多次购买 小于目标返利
    /// </summary>
    MoreChrage = 9,

    //新充值 30000开头的配置都站有新充值类型下
    /// <summary>
    /// 新充值总类型
    /// </summary>
    NewRecharge = 30000,
    /// <summary>
    /// 新充值首日礼    充值1角就能获得奖励
    /// </summary>
    NewRechargeFirstDay = 30001,
    /// <summary>
    /// 新充值天怡礼
    /// </summary>
    NewRechargeDay = 30002,
    /// <summary>
    /// 新充值周升级
    /// </summary>
    NewRechargeWeek = 30003
}
/// <summary>
/// The shared names (1 to 7, 100 to 112, 10001, 10002 and 20001 to 20006) have the same numbers as
/// in CampType, so a cast keeps them. CampType's 8, 9, 10006 and 30000 to 30003 have no match here,
/// and 20007 to 20018 have no match there.
/// </summary>
public enum CampTypeExtend
{
    None = 0,

    Pay = 1,
    Consume = 2,
    Exchange = 3,
    Login = 4,
    VipLevel = 5,
    Announcement = 6,
    Ranking = 7,
    //荣耀塔
    FightReward = 100,
    ButterflyCount = 101,
    CookExtraProfit = 102,
    ShopFreeRefresh = 103,
    GangBagDiscount = 104,
    GangBagBuyTimes = 105,
    ShopDiscount = 106,
    LotteryDiscount = 107,
    ArenaBuyTimesCostDiscount = 108,
    SpecialTrainingBombDiscount = 109,
    RechargeBaseRewardRatio = 110,

    RandomReward = 111,
    LoginContinue = 112,


    //Holiday
    OldPlayerPay = 10001,
    OldPlayerLogin = 10002,

    //充值有礼
    RechargeLimit = 20001,
    LimitCharge = 20002,
    RechargeDaysGold = 20003,
    HongBao = 20004,

    //战力有礼
    /// <summary>
    /// 投资战力大于目标
    /// </summary>
    CharacterPower = 20005,
    /// <summary>
    /// 投资战力小于目标
    /// </summary>
    CharacterPowerRecharge = 20006,
    /// <summary>
    /// 投资战力总和
    /// </summary>
    CharacterPowerRechargeTotal = 20018,

    //新充值有奖类型从20007开始
    newRechargeLimit = 20007,
    newLimitCharge = 20008,
    newRechargeDaysGold = 20009,
    newRechargeDay = 20010,
    newCountinue = 20011,
    rechargeWelfare = 20012,
    touziFanli = 20013,
    zhanlifanli = 20014,
    newDiscountGift = 20015,
    zuixinnewRechargeDay = 20016,
    //老夫返利
    laofufanli = 20017
}


public enum AlertType
{
    /// <summary>
    /// 簡單文字提示
    /// </summary>
    SimpleMessage,
    YesMessage,
    YesOrNoMessage,
    /// <summary>
    /// 可点击获得物品
    /// </summary>
    ItemsYesOrNoMessage
}

public enum ArchiveChangeType
{
    /// <summary>
    /// 手动激活一级、二级
    /// </summary>
    Active,

    /// <summary>
    /// 刷新三级、排序
    /// </summary>
    CanActive,

    /// <summary>
    /// 一键激活
    /// </summary>
    OneKeyActive,
}

/// <summary>
/// 档案解锁条件 
/// </summary>
[System.Serializable]
public struct ArchiveCondition
{
    public int archiveId;

    public int count;//当前进度
    
    public int progress;//完成该次条件
    
    /// <summary>
    /// Only 1 and 2 have meaning. A new struct starts at 0, which is neither.
    /// </summary>
    public int isActive;//1已激活、2未激活
}

/// <summary> 'conditionId':1星档案， 'conditionId':2精档案
/// 档案解锁条件类型
/// </summary>
public enum ArchiveConditionType
{
    /// <summary>
    /// 角色当前星级达标
    /// </summary>
    CharacterStage = 1,

    /// <summary>
    /// 物品足够
    /// </summary>
    ItemEnough = 2,

    /// <summary>
    /// 成就已达成
    /// </summary>
    ReachAchievement = 3,

    /// <summary>
    /// 阵营关卡通关（关卡id）
    /// </summary>
    ClearanceLevel = 4,

    /// <summary>
    /// 玩家等级达标
    /// </summary>
    PlayerLevel = 5,

    /// <summary>
    /// 连续登录天数
    /// </summary>
    ContinuousLogin = 6,

    /// <summary>
    /// VIP等级
    /// </summary>
    VipLevel = 7,

    /// <summary>
    /// 玩家星星数
    /// </summary>
    PlayerStar = 8,
}

/// <summary>
/// 档案状态
/// </summary>
public enum ArchiveStatus
{
    /// <summary>
    /// 未激活
    /// </summary>
    NotActivate,
    /// <summary>
    /// 可激活
    /// </summary>
    CanActivate,
    /// <summary>
    /// 已激活
    /// </summary>
    Active
}
