/*
 * Loads the game's configuration tables from prefab assets and exposes them through read-only
 * properties on one shared instance. A preload step (Preload or PreloadAsync) fetches the
 * resource-path table and the LanUtil object. A full load (Load or LoadAsync) fetches two
 * container objects and hands them to LoadConfigFromScriptableObject, which copies each table
 * reference they carry into a private field. Boolean flags make repeated calls return early, and
 * the coroutine versions also refuse to start while a run of the same kind is in progress. Random
 * names and conversation templates are loaded separately on request, and most properties just
 * return a field that stays null until the matching load has run.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// The shared instance comes from Singleton&lt;ConfigManager&gt;, in the same way this class
/// reaches the resource loader through Singleton&lt;ResourceManager&gt;.Instance.
/// </summary>
public class ConfigManager : Singleton<ConfigManager>
{
    /// <summary>
    /// Root folder for the object folders below. Each *_PATH constant adds one subfolder to this
    /// root and ends with a slash.
    /// </summary>
    public const string CONFIG_PATH = "Prefabs/Config/";
    /// <summary>
    /// Each loadable object is described by three constants that are used together: a folder path,
    /// an asset bundle name, and an object name. The bundle name is the folder in lower case with
    /// dots in place of slashes and an assets.resources prefix. The async loaders receive the three
    /// values in that order, and later look the object up by its name alone.
    /// </summary>
    public const string CONFIG_OBJECT_PATH = "Prefabs/Config/Config/";
    public const string CONFIG_OBJECT = "ConfigObj";
    /// <summary>
    /// Bundle for the first container object. LoadAsync passes this bundle name together with
    /// CONFIG_OBJECT_PATH and CONFIG_OBJECT.
    /// </summary>
    public const string CONFIG_AB = "assets.resources.prefabs.config.config";
    /// <summary>
    /// Folder, object name and bundle for the second container. That container carries only the
    /// skill and monster tables.
    /// </summary>
    public const string CONFIG_OBJECT2_PATH = "Prefabs/Config/Config2/";
    public const string CONFIG_OBJECT2 = "ConfigObj2";
    /// <summary>
    /// LoadAsync refers to this bundle name by the constant's name as spelled here, so a rename
    /// must update that call too.
    /// </summary>
    public const string CONGIF2_AB = "assets.resources.prefabs.config.config2";
    /// <summary>
    /// Triple for the resource-path table. Preload, Load and PreloadAsync all pass it in full.
    /// </summary>
    public const string RESOURCE_PATH_OBJECT_PATH = "Prefabs/Config/ResourcePath/";
    public const string RESOURCE_PATH_OBJECT = "ResourcePathConfigObj";
    public const string RESOURCE_PATH_OBJECT_AB = "assets.resources.prefabs.config.resourcepath";
    /// <summary>
    /// Triple for the LanUtil object. Only PreloadAsync passes the folder and bundle; the
    /// synchronous loaders pass GLOBAL_STRING_OBJECT alone.
    /// </summary>
    public const string GLOBAL_STRING_OBJECT_PATH = "Prefabs/Config/GlobalString/";
    public const string GLOBAL_STRING_OBJECT = "GlobalStringObj";
    public const string GLOBAL_STRING_AB = "assets.resources.prefabs.config.globalstring";
    /// <summary>
    /// Folder and bundle that hold the random-name object. Both random-name loaders below pass only
    /// RANDOM_NAME_OBJECT.
    /// </summary>
    public const string GLOBAL_RAMDOMNAMESOBJ_PATH = "Prefabs/Config/Other/";
    public const string RANDOM_NAME_OBJECT = "RandomNamesObj";
    public const string RANDOM_AB = "assets.resources.prefabs.config.other";
    /// <summary>
    /// Resource names of single tables, in the form Config/&lt;Name&gt;. The constant name and the
    /// string do not always agree: WORLD_BOSS_CONFIG holds Config/WorldBossSetting and
    /// SOUL_SKELETON_CONFIG holds Config/SkeletonRighteousnessConfig, so search by the string when
    /// tracing a table.
    /// </summary>
    public const string RANDOM_NAME_CONFIG = "Config/RandomName";
    public const string GLOBAL_STRING_CONFIG = "Config/GlobalString";
    public const string CHARACTER_CONFIG = "Config/CharacterConfig";
    public const string CHARACTER_RANK_CONFIG = "Config/CharacterRankupConfig";
    public const string FRIENDSHIP_CONFIG = "Config/FriendshipConfig";
    public const string FRIENDSHIP_LEVEL_CONFIG = "Config/FriendshipLevelConfig";
    public const string SCENE_CONFIG = "Config/SceneConfig";
    public const string LEVEL_CONFIG = "Config/LevelConfig";
    public const string LEVEL_SETTING = "Config/LevelSetting";
    public const string LEVEL_DIFFICULTY_CONFIG = "Config/LevelDifficultyConfig";
    public const string ITEM_CONFIG = "Config/ItemConfig";
    public const string EQUIP_RANK_CONFIG = "Config/EquipmentRankupConfig";
    public const string EQUIP_BREACH_CONFIG = "Config/EquipmentBreachConfig";
    public const string EQUIP_UPGRADE_CONFIG = "Config/EquipmentUpgradeConfig";
    public const string GLOBAL_CONFIG = "Config/GlobalSetting";
    public const string SPRING_SETTING = "Config/SpringSetting";
    public const string SPRING_CONFIG = "Config/SpringConfig";
    public const string SPRING_CHARACTER = "Config/SpringCharacterConfig";
    public const string BUFF_CONFIG = "Config/SystemBuffConfig";
    public const string SOUL_TRIAL_CONFIG = "Config/SoulTrialConfig";
    public const string SOUL_TRIAL_SETTING = "Config/SoulTrialSetting";
    public const string STORE_SETTING = "Config/StoreSetting";
    public const string STORE_TYPE_CONFIG = "Config/StoreTypeConfig";
    public const string STORE_LEVEL_CONFIG = "Config/StoreLevelConfig";
    public const string PLAYER_LEVEL_CONFIG = "Config/PlayerLevelConfig";
    public const string MILLION_SETTING = "Config/MillionSetting";
    public const string DESTINY_FIGHT_CONFIG = "Config/DestinyFightConfig";
    public const string DESTINY_FIGHT_SETTING = "Config/DestinyFightSetting";
    public const string COOKING_CONFIG = "Config/CookingConfig";
    public const string COOKING_SETTING = "Config/CookingSetting";
    public const string DISCOVERY_CONFIG = "Config/DiscoveryConfig";
    public const string DISCOVERY_SETTING = "Config/DiscoverySetting";
    public const string MONSTER_CONFIG = "Config/MonsterConfig";
    public const string NPC_CONFIG = "Config/NpcConfig";
    public const string AREBA_CONFIG = "Config/ArenaConfig";
    public const string AREBA_SETTING = "Config/ArenaSetting";
    public const string EXCHANGE_CONFIG = "Config/ExchangeConfig";
    public const string EXCHANGE_SETTING = "Config/ExchangeSetting";
    public const string SKILL_CONFIG = "Config/SkillConfig";
    public const string GIRL_CONFIG = "Config/GirlConfig";
    public const string GIRL_SETTING = "Config/GirlSetting";
    public const string GIRL_FASHION = "Config/GirlFashionConfig";
    public const string GIRL_MOOD_CONFIG = "Config/GirlMoodConfig";
    public const string SOUL_ABILITY_CONFIG = "Config/SoulAbilityConfig";
    public const string BUTTERFLY_SETTING = "Config/ButterflySetting";
    public const string ICON_CONFIG = "Config/IconConfig";
    public const string SIGN_CONFIG = "Config/SignInConfig";
    public const string SIGN_SETTING = "Config/SignInSetting";
    public const string ACHIEVEMENT_CONFIG = "Config/AchievementConfig";
    public const string LOTTERY_SETTING = "Config/LotterySetting";
    public const string ASSIST_SKILL_CONFIG = "Config/AssistSkillConfig";
    public const string CHARACTER_SETTING = "Config/CharacterSetting";
    public const string TIPS_CONFIG = "Config/TipsConfig";
    public const string SOUL_ABILITY_SETTING = "Config/SoulAbilitySetting";
    public const string LOTTERY_CHARACTER_CONFIG = "Config/LotteryCharacterConfig";
    public const string HIT_SOUND_CONFIG = "Config/HitSoundConfig";
    public const string GANG_SETTING = "Config/GangSetting";
    public const string GANG_INSTANCE_CONFIG = "Config/GangInstanceConfig";
    public const string MONSTER_IN_LEVEL_CONFIG = "Config/MonsterInLevelConfig";
    public const string DAILY_CONFIG = "Config/DailyConfig";
    public const string DAILY_SETTING = "Config/DailySetting";
    public const string SYSTEM_GLOBAL_CONFIG = "Config/SystemGlobalConfig";
    public const string COOKING_LEVEL_CONFIG = "Config/CookingLevelConfig";
    public const string COOKING_ITEM_CONFIG = "Config/CookingItemConfig";
    public const string COOKING_LIVE2D_CONFIG = "Config/CookingLive2DConfig";
    public const string RESULT_CONFIG = "Config/ResultConfig";
    public const string DEATH_POWER_CONFIG = "Config/DeathPowerConfig";
    public const string DEATH_POWER_SETTING = "Config/DeathPowerSetting";
    public const string SPECIAL_TRAINING_SETTING = "Config/SpecialTrainingSetting";
    public const string GANGBAG_CONFIG = "Config/GangBagConfig";
    public const string ANNOUNCEMENT_CONFIG = "Config/AnnouncementConfig";
    public const string PRIVILEGE_TYPE_CONFIG = "Config/PrivilegeTypeConfig";
    public const string VIP_LEVEL_CONFIG = "Config/VipLevelConfig";
    public const string STRATEGY_CONFIG = "Config/StrategyConfig";
    public const string FAQ_CONFIG = "Config/FAQConfig";
    public const string FAQ_TYPE_CONFIG = "Config/FAQTypeConfig";
    public const string FUNC_OPEN_NOTICE_CONFIG = "Config/FuncOpenNoticeConfig";
    public const string LOGIN_REWARD_CONFIG = "Config/LoginRewardConfig";
    public const string LIMITARENA_CONFIG = "Config/LimitArenaConfig";
    public const string LIMITARENA_REWARD_SETTING = "Config/LimitArenaRewardSetting";
    public const string LIMITARENA_SETTING = "Config/LimitArenaSetting";
    public const string RECHARGE_GROWTH_CARD_CONFIG = "Config/RechargeGrowthCardConfig";
    public const string MONTH_CARD_CONFIG = "Config/MonthCardConfig";
    public const string RECHARGE_ACTIVITY_CONFIG = "Config/RechargeActivityConfig";
    public const string RANKING_SETTING = "Config/RankingSetting";
    public const string RANKING_AWARD = "Config/RankingAward";
    public const string LIMIT_TIME_CHALLENGE_CONFIG = "Config/LimitTimeChallengeConfig";
    public const string ITEM_CHANGE_SETTING = "Config/ItemChangeSetting";
    public const string MEMORY_ROAD_REWARD_CONFIG = "Config/MemoryRoadRewardConfig";
    public const string MEMORY_ROAD_SETTING = "Config/MemoryRoadSetting";
    public const string MEMORY_ROAD_STAGE_CONFIG = "Config/MemoryRoadStageConfig";
    public const string SPRING_COMBINATION_CONFIG = "Config/SpringCombinationConfig";
    public const string VIDEO_RECORDING_SETTING = "Config/VideoRecordingSetting";
    public const string SHARE_CONFIG = "Config/ShareConfig";
    public const string SOUL_RESONANCE_CONFIG = "Config/SoulResonanceConfig";
    public const string SOUL_RESONANCE_GROUP_CONFIG = "Config/SoulResonanceGroupConfig";
    public const string SOUL_RESONANCE_LEVEL_CONFIG = "Config/SoulResonanceLevelConfig";
    public const string SOUL_RESONANCE_SETTING = "Config/SoulResonanceSetting";
    public const string UNLIMITFIGHT_CONFIG = "Config/UnlimitFightConfig";
    public const string UNLIMITFIGHT_SETTING = "Config/UnlimitFightSetting";
    public const string GANG_LEVEL_CONFIG = "Config/GangLevelConfig";
    public const string GANG_BUILD_CONFIG = "Config/GangBuildConfig";
    public const string GANG_BUILD_LEVEL_CONFIG = "Config/GangBuildLevelConfig";
    public const string MILLIONS_FORTUNE_SETTING = "Config/MillionsFortuneSetting";
    public const string GANG_LOG_CONFIG = "Config/GangLogConfig";
    public const string ITEM_COMPOSE_CONFIG = "Config/ItemComposeConfig";
    public const string ITEM_DECOMPOSE_CONFIG = "Config/ItemDecomposeConfig";
    public const string GANG_BATTLE_SETTING = "Config/GangBattleSetting";
    public const string GANG_BATTLE_AWARD_CONFIG = "Config/GangBattleAwardConfig";
    public const string EXCEED_GROWTH_CONFIG = "Config/ExceedGrowthConfig";
    public const string EXCEED_GROWTH_SETTING = "Config/ExceedGrowthSetting";
    public const string TOP_ARENA_CONFIG = "Config/TopArenaConfig";
    public const string TOP_ARENA_SETTING = "Config/TopArenaSetting";
    public const string STORE_PREMIUM_CONFIG = "Config/StorePremiumConfig";
    public const string RECHARGE_COMMODITY_SETTING = "Config/RechargeCommoditySetting";
    public const string ADVANCETRIAL_LEVE_LCONFIG = "Config/AdvanceTrialLevelConfig";
    public const string ADVANCETRIAL_BOSS_CONFIG = "Config/AdvanceTrialBossConfig";
    public const string ADVANCETRIAL_SETTING = "Config/AdvanceTrialSetting";
    public const string SPECIAL_SOTRE_SETTING = "Config/SpecialStoreSetting";
    public const string SOUL_PRESS_CONFIG = "Config/SoulSuppressConfig";
    public const string SOUL_PRESS_SETTING = "Config/SoulSuppressSetting";
    public const string EXAMTEXT_CONFIG = "Config/ExamTextConfig";
    public const string EXAM_SETTING = "Config/ExamSetting";
    public const string THROUGH_BOUNDED_SETTING = "Config/ThroughBoundedSetting";
    public const string RESOURCE_UPDATE_SETTING = "Config/ResourceUpdateSetting";
    public const string WORLD_BOSS_CONFIG = "Config/WorldBossSetting";
    public const string SOUL_SKELETON_SKILL = "Config/SpiritSkeletonSkillsConfig";
    public const string SOUL_SKELETON_CONFIG = "Config/SkeletonRighteousnessConfig";
    public const string SOUL_SKELETON_SETTING = "Config/SpiritSkeletonSetting";
    public const string KNIFECONFIG = "Config/KnifeConfig";
    public const string KNIFESKINCONFIG = "Config/KnifeSkinConfig";
    public const string WARRIORS_SETTING = "Config/WarriorsSetting";
    public const string WARRIORS_RATIOK_CONFIG = "Config/WarriorsRatioKConfig";
    public const string HOGYOKUPOWERCONFIG = "Config/HogyokuPowerConfig";
    public const string STATIC_BLOOD_CONFIG = "Config/StaticBloodConfig";
    public const string ICHIGO_TRIAL_SETTING = "Config/IchigoTrialSetting";
    public const string ICHIGO_TRIAL_SPHERE_CONFIG = "Config/IchigoTrialSphereConfig";
    public const string TITLECONFIG = "Config/TitleConfig";
    public const string PETBONISETTING = "Config/PetBoniSetting";
    public const string PETBONISKILLCONFIG = "Config/PetBoniSkillConfig";
    public const string ARCHIVE_CONFIG = "Config/ArchiveConfig";
    public const string EXPLORE_COPY_CONFIG = "Config/ExploreCopyConfig";
    public const string EXPLORE_COPY_SETTING = "Config/ExploreCopySetting";
    public const string EXPLORE_COPY_EVENT_CONFIG = "Config/ExploreCopyEventConfig";

    /// <summary>
    /// Guard flags for the full load. _isLoading is raised only by LoadAsync, while _isLoaded is
    /// set by both Load and LoadAsync.
    /// </summary>
    bool _isLoading = false;
    bool _isLoaded = false;
    /// <summary>
    /// Guard flags for the preload. _isPreloading is raised only by PreloadAsync; Preload checks
    /// _isPreloaded alone.
    /// </summary>
    bool _isPreloading = false;
    bool _isPreloaded = false;

    /// <summary>
    /// Filled by the preload step and filled again by Load. LoadAsync does not assign this field or
    /// _resourcePathConfig.
    /// </summary>
    LanUtil _lanUtil;
    ResourcePathConfig _resourcePathConfig;
    /// <summary>
    /// Loaded lazily, either by the RandomNames getter or by LoadRandomNameConfigAsync. Null here
    /// means the random names have not arrived yet.
    /// </summary>
    RandomNamesConfig _randomNameConfig;

    /// <summary>
    /// Table references copied from the first container by LoadConfigFromScriptableObject. Each
    /// stays null until a full load runs with that container present.
    /// </summary>
    CharacterConfigs _characterConfig;
    CharacterRankupConfigs _characterStageConfigs;
    FriendshipConfigs _friendShipConfig;
    FriendshipLevelConfigs _friendShipLevelConfig;

    SceneConfigs _sceneConfig;
    LevelConfigs _levelConfig;
    LevelSettings _levelSetting;
    LevelDifficultyConfigs _levelDifficultyConfig;

    ItemConfigs _itemConfig;
    EquipmentRankupConfigs _equipStageConfig;
    EquipmentBreachConfigs _equipBreachConfig;
    EquipmentUpgradeConfigs _equipUpgradeConfig;

    GlobalSettings _globalSetting;
    SpringSettings _springSetting;
    SpringConfigs _springConfig;
    SpringCharacterConfigs _springCharacter;
    SystemBuffConfigs _systemBuff;
    SoulTrialConfigs _soulTrial;
    SoulTrialSettings _soulTrialSetting;
    StoreSettings _storeSetting;
    StoreTypeConfigs _storeTypecConfig;
    StoreLevelConfigs _storeLevelConfig;
    PlayerLevelConfigs _playerLevelConfig;
    DestinyFightConfigs _destinyFight;
    DestinyFightSettings _destinySetting;
    CookingConfigs _cookingConfig;
    CookingSettings _cookingSetting;
    DiscoveryConfigs _discoveryConfig;
    /// <summary>
    /// Unlike its neighbours, this field is filled from the second container.
    /// </summary>
    MonsterConfigs _monsterConfig;
    NpcConfigs _npcConfig;
    ArenaConfigs _arenaConfig;
    ArenaSettings _arenaSetting;
    ExchangeConfigs _exchangeConfig;
    ExchangeSettings _exchangeSettings;
    /// <summary>
    /// Filled from the second container, together with _monsterConfig.
    /// </summary>
    SkillConfigs _skillConfig;
    GirlConfigs _girlConfig;
    GirlSettings _girlSetting;
    GirlFashionConfigs _girlFashionConfigs;
    GirlMoodConfigs _girlMoodConfigs;
    SoulAbilityConfigs _soulAbilityConfigs;
    IconConfigs _iconConfigs;
    ButterflySettings _butterflySettings;
    SignInConfigs _signConfigs;
    SignInSettings _signSettings;
    AchievementConfigs _achievementConfigs;
    LotterySettings _lotterySettings;
    AssistSkillConfigs _assistConfigs;
    DiscoverySettings _discoverySetting;
    CharacterSettings _characterSetting;
    TipsConfigs _tipsConfigs;
    SoulAbilitySettings _soulAbilitySetting;
    LotteryCharacterConfigs _lotteryCharacterConfigs;
    HitSoundConfigs _hitSoundConfigs;
    GangSettings _gangSettings;
    GangInstanceConfigs _gangInstancesConfigs;
    MonsterInLevelConfigs _monsterInLevelConfigs;
    DailyConfigs _dailyConfig;
    DailySettings _dailySetting;
    SystemGlobalConfigs _systemGlobalConfig;
    CookingLevelConfigs _cookingLevelConfig;
    CookingItemConfigs _cookingItemConfig;
    CookingLive2DConfigs _cookingLive2dConfig;
    ResultConfigs _resultConfig;
    DeathPowerConfigs _deathPowerConfig;
    DeathPowerSettings _deathPowerSetting;
    SpecialTrainingSettings _specialTrainingSetting;
    GangBagConfigs _gangBagConfig;
    AnnouncementConfigs _announcementConfig;
    PrivilegeTypeConfigs _privilegeTypeConfig;
    VipLevelConfigs _vipLevelConfig;
    LimitArenaConfigs _limitArenaConfigs;
    LimitArenaRewardSettings _limitArenaRewardSettings;
    LimitArenaSettings _limitArenaSettings;
    StrategyConfigs _strategyConfig;
    FAQConfigs _fAQConfig;
    FAQTypeConfigs _fAQTypeConfig;
    FuncOpenNoticeConfigs _funcOpenNoticeConfig;
    LoginRewardConfigs _loginRewardConfig;
    RechargeGrowthCardConfigs _rechargeGrowthCardConfig;
    MonthCardConfigs _monthCardConfig;
    RechargeActivityConfigs _rechargeActivityConfig;
    RankingSettings _rankingSetting;
    RankingAwards _rankingAward;
    LimitTimeChallengeConfigs _limitTimeChallengeConfig;
    ItemChangeSettings _itemChangeSetting;
    MemoryRoadRewardConfigs _memoryRoadRewardConfig;
    MemoryRoadSettings _memoryRoadSetting;
    MemoryRoadStageConfigs _memoryRoadStageConfig;
    SpringCombinationConfigs _springCombinationConfig;
    VideoRecordingSettings _videoRecordingSetting;
    ShareConfigs _shareConfig;
    SoulResonanceConfigs _soulResonanceConfig;
    SoulResonanceGroupConfigs _soulResonanceGroupConfig;
    SoulResonanceLevelConfigs _soulResonanceLevelConfig;
    SoulResonanceSettings _soulResonanceSetting;
    UnlimitFightConfigs _unlimitFightConfig;
    UnlimitFightSettings _unlimitFightSetting;
    GangLevelConfigs _gangLevelConfig;
    GangBuildConfigs _gangBuildConfig;
    GangBuildLevelConfigs _gangBuildLevelConfig;
    MillionsFortuneSettings _millionsFortuneSetting;
    GangLogConfigs _gangLogConfig;
    ItemComposeConfigs _itemComposeConfig;
    ItemDecomposeConfigs _itemDecomposeConfig;
    GangBattleSettings _gangBattleSetting;
    GangBattleAwardConfigs _gangBattleAwardConfig;
    ExceedGrowthConfigs _exceedGrowthConfig;
    ExceedGrowthSettings _exceedGrowthSetting;
    TopArenaConfigs _topArenaConfig;
    TopArenaSettings _topArenaSetting;
    StorePremiumConfigs _storePremiumConfig;
    RechargeCommoditySettings _rechargeCommoditySetting;
    AdvanceTrialLevelConfigs _advanceTrialLevelConfig;
    AdvanceTrialBossConfigs _advanceTrialBossConfig;
    AdvanceTrialSettings _advanceTrialSetting;
    SpecialStoreSettings _specialStoreSetting;
    SoulSuppressConfigs _soulPressConfig;
    SoulSuppressSettings _soulPressSetting;
    ExamTextConfigs _examTextsConfig;
    ExamSettings _examSetting;
    ThroughBoundedSettings _throughBoundedSetting;
    ResourceUpdateSettings _resouceUpdateSetting;
    WorldBossSettings _worldBossSetting;
    KnifeConfigs _knifeConfig;
    KnifeSkinConfigs _knifeSkinConfig;
    SpiritSkeletonSkillsConfigs _skeletonSkillsConfig;
    SkeletonRighteousnessConfigs _skeletonConfig;
    SpiritSkeletonSettings _skeletonSetting;
    WarriorsSettings _warriorsSetting;
    WarriorsRatioKConfigs _warriorsRatioKConfig;
    HogyokuPowerConfigs _hogyokuPowerConfig;
    StaticBloodConfigs _staticBloodConfig;
    IchigoTrialSettings _ichigoTrialSetting;
    IchigoTrialSphereConfigs _ichigoTrialSphereConfig;
    TitleConfigs _titleConfig;
    PetBoniSettings _petBoniSetting;
    ArchiveConfigs _archiveConfig;
    ExploreCopyConfigs _exploreCopyConfig;
    ExploreCopySettings _exploreCopySetting;
    ExploreCopyEventConfigs _exploreCopyEventConfig;
    /// <summary>
    /// Created when the manager is constructed, so Conversation never returns null. The templates
    /// inside are filled only when one of the LoadConversationConfig methods is called.
    /// </summary>
    ConversationConfigs _conversationConfigs = new ConversationConfigs();

    /// <summary>
    /// Becomes true after Load or LoadAsync has passed the containers to
    /// LoadConfigFromScriptableObject. It does not show that the containers were found, because a
    /// null container is skipped and the flag is still set.
    /// </summary>
    public bool IsLoaded
    {
        get
        {
            return _isLoaded;
        }
    }

    /// <summary>
    /// Synchronous preload of the two objects needed before the full config is available.
    /// </summary>
    public void Preload()
    {
        // Checks only _isPreloaded. A call made while PreloadAsync is waiting therefore loads both
        // objects synchronously and sets the flag; the coroutine then assigns the same fields
        // again when it resumes.
        if (_isPreloaded)
            return;

        ResourceManager resourceMgr = Singleton<ResourceManager>.Instance;

        // Uses the folder, bundle and name overload for the resource-path object.
        _resourcePathConfig = resourceMgr.LoadPrefab<ResourcePathConfig>(RESOURCE_PATH_OBJECT_PATH, RESOURCE_PATH_OBJECT_AB, RESOURCE_PATH_OBJECT, false);
        // LanUtil is requested by object name only, unlike the triple passed by PreloadAsync.
        _lanUtil = resourceMgr.LoadPrefab<LanUtil>(GLOBAL_STRING_OBJECT, false);

        // Set whatever the two loads returned, so a null result is not retried by a later Preload
        // call.
        _isPreloaded = true;
    }

    /// <summary>
    /// Synchronous full load. It repeats both preload fetches, so it works whether or not a preload
    /// ran first. It does not set _isPreloaded, so a later PreloadAsync still loads those two
    /// objects again.
    /// </summary>
    public void Load()
    {
        // Checks only _isLoaded, not _isLoading. A call made while LoadAsync is waiting loads
        // synchronously and sets _isLoaded, and the coroutine then copies the tables a second time
        // when it resumes.
        if (_isLoaded)
            return;

        ResourceManager resourceMgr = Singleton<ResourceManager>.Instance;

        // Repeats the preload fetches so that ResourcePath and LanUtil are filled even when Load
        // is the only loader called.
        _resourcePathConfig = resourceMgr.LoadPrefab<ResourcePathConfig>(RESOURCE_PATH_OBJECT_PATH, RESOURCE_PATH_OBJECT_AB, RESOURCE_PATH_OBJECT, false);
        _lanUtil = resourceMgr.LoadPrefab<LanUtil>(GLOBAL_STRING_OBJECT, false);

        // Both containers are requested by object name only, while LoadAsync passes the full
        // folder, bundle and name triple.
        ConfigObject configObj = resourceMgr.LoadPrefab<ConfigObject>(CONFIG_OBJECT, false);
        ConfigObject2 configObj2 = resourceMgr.LoadPrefab<ConfigObject2>(CONFIG_OBJECT2, false);

        // Either container may be null here. LoadConfigFromScriptableObject checks each one
        // separately and leaves the fields of a missing container untouched.
        LoadConfigFromScriptableObject(configObj, configObj2);

        // Raised even if both containers came back null. After that, further Load or LoadAsync
        // calls return at their guards and the table properties stay null.
        _isLoaded = true;
    }

    /// <summary>
    /// Loads the random-name object synchronously on first need. A failed load leaves the field
    /// null, so the next call tries again.
    /// </summary>
    public void LoadRandomNameConfig()
    {
        if (_randomNameConfig == null)
        {
            // The object name alone identifies the asset, so RANDOM_NAME_OBJECT must stay in step
            // with the asset's name.
            _randomNameConfig = Singleton<ResourceManager>.Instance.LoadPrefab<RandomNamesConfig>(RANDOM_NAME_OBJECT, false);
        }
    }

    /// <summary>
    /// Delegates to the conversation container. This class keeps no flag for conversations, so each
    /// call reaches LoadTemplate.
    /// </summary>
    public void LoadConversationConfig()
    {
        _conversationConfigs.LoadTemplate();
    }

    /// <summary>
    /// Starts the conversation container's own asynchronous template load. The container tracks its
    /// progress, since this class keeps no flag for it.
    /// </summary>
    public void LoadConversationConfigAsync()
    {
        _conversationConfigs.LoadTemplateAsync();
    }

    /// <summary>
    /// Coroutine form of Preload. It advances only while something keeps stepping it, such as a
    /// MonoBehaviour coroutine runner, and it finishes with ResourcePath and LanUtil assigned.
    /// </summary>
    public IEnumerator PreloadAsync()
    {
        // Also exits while another PreloadAsync run is in progress, so two overlapping coroutines
        // do not both issue the requests.
        if (_isPreloaded || _isPreloading)
            yield break;

        // Raised before any request is made, so a second call made in the same frame hits the
        // guard above.
        _isPreloading = true;
        ResourceManager resourceMgr = Singleton<ResourceManager>.Instance;

        // The bool returned by LoadPrefabAsync is taken as "request accepted". Completion is
        // detected separately with IsFinishLoad.
        bool isSuccess = resourceMgr.LoadPrefabAsync<ResourcePathConfig>(RESOURCE_PATH_OBJECT_PATH, RESOURCE_PATH_OBJECT_AB, RESOURCE_PATH_OBJECT, ResourcePriority.Normal, false);
        // The &= operator does not short-circuit, so the LanUtil request is issued even when the
        // first request returned false. For example, false &= true leaves isSuccess false, but
        // both requests were still made.
        isSuccess &= resourceMgr.LoadPrefabAsync<LanUtil>(GLOBAL_STRING_OBJECT_PATH, GLOBAL_STRING_AB, GLOBAL_STRING_OBJECT, ResourcePriority.Normal, false);

        // On a rejected request the in-progress flag is cleared while _isPreloaded stays false, so
        // a later call runs the whole preload again.
        if (!isSuccess)
        {
            _isPreloading = false;
            yield break;
        }

        // Polls once per step of the coroutine, by object name, until both objects report
        // finished. The loop keeps waiting for as long as either name reports unfinished.
        while (!(resourceMgr.IsFinishLoad(RESOURCE_PATH_OBJECT)
            && resourceMgr.IsFinishLoad(GLOBAL_STRING_OBJECT)))
        {
            yield return null;

        }

        // Once both report finished, the objects are fetched by name from the loader rather than
        // from the request calls.
        _resourcePathConfig = resourceMgr.GetPrefab<ResourcePathConfig>(RESOURCE_PATH_OBJECT);
        _lanUtil = resourceMgr.GetPrefab<LanUtil>(GLOBAL_STRING_OBJECT);

        // The fields are assigned before _isPreloaded is raised, so a caller that sees the flag
        // also sees the loaded objects.
        _isPreloading = false;
        _isPreloaded = true;
    }

    /// <summary>
    /// Coroutine form of Load. Unlike Load, it does not fetch ResourcePath or LanUtil, so those
    /// properties depend on a preload having run.
    /// </summary>
    public IEnumerator LoadAsync()
    {
        // Covers both the finished case and a run still in progress. A repeated call only logs a
        // warning, and only when Global.DEBUG is on.
        if (_isLoaded || _isLoading)
        {
            if (Global.DEBUG)
                Debug.LogWarning("Config manager is already loaded/in loading!");
            yield break;
        }

        // Raised before the requests are made, so a second LoadAsync started during the wait exits
        // at the guard.
        _isLoading = true;
        ResourceManager resourceMgr = Singleton<ResourceManager>.Instance;

        // Unlike the preload requests, the final argument here is true.
        bool isSuccess = resourceMgr.LoadPrefabAsync<ConfigObject>(CONFIG_OBJECT_PATH, CONFIG_AB, CONFIG_OBJECT, ResourcePriority.Normal, true);
        // Issued even if the first request returned false, because &= evaluates both sides.
        isSuccess &= resourceMgr.LoadPrefabAsync<ConfigObject2>(CONFIG_OBJECT2_PATH, CONGIF2_AB, CONFIG_OBJECT2, ResourcePriority.Normal, true);

        // If either request was rejected, the run ends with _isLoaded still false and _isLoading
        // cleared, so LoadAsync can be started again.
        if (!isSuccess)
        {
            _isLoading = false;
            yield break;
        }

        // Waits frame by frame until both containers report finished under their object names.
        while (!(resourceMgr.IsFinishLoad(CONFIG_OBJECT)
            && resourceMgr.IsFinishLoad(CONFIG_OBJECT2)))
        {
            yield return null;

        }

        // The timer starts only after the wait, so the log covers retrieval and copying, not
        // downloading. For example, a 3-second wait followed by 0.02 seconds of copying logs about
        // 0.02.
        float startTime = Time.realtimeSinceStartup;

        // Either fetch may still return null. LoadConfigFromScriptableObject then skips that
        // container.
        ConfigObject configObj = resourceMgr.GetPrefab<ConfigObject>(CONFIG_OBJECT);
        ConfigObject2 configObj2 = resourceMgr.GetPrefab<ConfigObject2>(CONFIG_OBJECT2);

        LoadConfigFromScriptableObject(configObj, configObj2);

        // _isLoading is cleared and _isLoaded is raised in the same step, so at no point do both
        // flags read false after a successful run.
        _isLoading = false;
        _isLoaded = true;

        // The timing line is written only when Global.LOG is on.
        if (Global.LOG)
        {
            Debug.Log(string.Format("Finish load system config, elapsed: {0}", Time.realtimeSinceStartup - startTime));
        }
    }

    /// <summary>
    /// Asynchronous counterpart of LoadRandomNameConfig. It checks only for a null field, so two
    /// calls made before the callback fires issue two requests; each callback then assigns the
    /// field.
    /// </summary>
    public void LoadRandomNameConfigAsync()
    {
        if (_randomNameConfig == null)
        {
            // Reading RandomNames before this request finishes still finds the field null and
            // triggers a synchronous load. The callback later assigns the field again.
            Singleton<ResourceManager>.Instance.LoadPrefabAsync<RandomNamesConfig>(RANDOM_NAME_OBJECT, ResourcePriority.Normal, true, OnFinishLoadRandomNameConfig);
        }
    }

    /// <summary>
    /// Completion callback passed to LoadPrefabAsync above. Object here is UnityEngine.Object,
    /// because System is not imported.
    /// </summary>
    void OnFinishLoadRandomNameConfig(Object prefab, object param = null)
    {
        // The as cast gives null when the prefab is missing or of another type. That leaves the
        // field null, so the next RandomNames access loads it synchronously.
        _randomNameConfig = prefab as RandomNamesConfig;
    }

    /// <summary>
    /// Copies references from the two container objects into the private fields. Each container is
    /// handled on its own. For example, with configObj present and configObj2 null, every table
    /// except Skill and MonsterConfig is assigned, and those two keep their previous values, which
    /// are null on a first load.
    /// </summary>
    void LoadConfigFromScriptableObject(ConfigObject configObj, ConfigObject2 configObj2)
    {
        // A null first container leaves all of its fields as they were; nothing is cleared.
        if (configObj != null)
        {
            _characterConfig = configObj.characterConfig;
            _characterStageConfigs = configObj.characterStageConfigs;
            _friendShipConfig = configObj.friendShipConfig;
            _friendShipLevelConfig = configObj.friendShipLevelConfig;
            _sceneConfig = configObj.sceneConfig;
            _levelConfig = configObj.levelConfig;
            _levelSetting = configObj.levelSetting;
            _levelDifficultyConfig = configObj.levelDifficultyConfig;
            _itemConfig = configObj.itemConfig;
            _equipStageConfig = configObj.equipStageConfig;
            _equipBreachConfig = configObj.equipBreachConfig;
            _equipUpgradeConfig = configObj.equipUpgradeConfig;
            _globalSetting = configObj.globalSetting;
            _springSetting = configObj.springSetting;
            _springConfig = configObj.springConfig;
            _springCharacter = configObj.springCharacter;
            _systemBuff = configObj.systemBuff;
            _soulTrial = configObj.soulTrial;
            _soulTrialSetting = configObj.soulTrialSetting;
            _storeSetting = configObj.storeSetting;
            _storeTypecConfig = configObj.storeTypecConfig;
            _storeLevelConfig = configObj.storeLevelConfig;
            _playerLevelConfig = configObj.playerLevelConfig;
            _destinyFight = configObj.destinyFight;
            _destinySetting = configObj.destinySetting;
            _npcConfig = configObj.npcConfig;
            _cookingConfig = configObj.cookingConfig;
            _cookingSetting = configObj.cookingSetting;
            _discoveryConfig = configObj.discoveryConfig;
            _exchangeConfig = configObj.exchangeConfig;
            _exchangeSettings = configObj.exchangeSettings;
            _arenaConfig = configObj.arenaConfig;
            _arenaSetting = configObj.arenaSetting;
            _girlConfig = configObj.girlConfig;
            _girlSetting = configObj.girlSetting;
            _girlFashionConfigs = configObj.girlFashionConfigs;
            _girlMoodConfigs = configObj.girlMoodConfigs;
            _soulAbilityConfigs = configObj.soulAbilityConfigs;
            _butterflySettings = configObj.butterflySettings;
            _signConfigs = configObj.signConfigs;
            _signSettings = configObj.signSettings;
            _lotterySettings = configObj.lotterySettings;
            _iconConfigs = configObj.iconConfigs;
            _achievementConfigs = configObj.achievementConfigs;
            _assistConfigs = configObj.assistConfigs;
            _discoverySetting = configObj.discoverySetting;
            _characterSetting = configObj.characterSetting;
            _tipsConfigs = configObj.tipsConfigs;
            _soulAbilitySetting = configObj.soulAbilitySetting;
            _lotteryCharacterConfigs = configObj.lotteryCharacterConfigs;
            _hitSoundConfigs = configObj.hitSoundConfigs;
            _gangSettings = configObj.gangSettings;
            _gangInstancesConfigs = configObj.gangInstancesConfigs;
            _monsterInLevelConfigs = configObj.monsterInLevelConfigs;
            _dailyConfig = configObj.dailyConfig;
            _dailySetting = configObj.dailySetting;
            _systemGlobalConfig = configObj.systemGlobalConfig;
            _cookingLevelConfig = configObj.cookingLevelConfig;
            _cookingItemConfig = configObj.cookingItemConfig;
            _cookingLive2dConfig = configObj.cookingLive2dConfig;
            _resultConfig = configObj.resultConfig;
            _deathPowerConfig = configObj.deathPowerConfig;
            _deathPowerSetting = configObj.deathPowerSetting;
            _specialTrainingSetting = configObj.specialTrainingSetting;
            _gangBagConfig = configObj.gangBagConfig;
            _announcementConfig = configObj.announcementConfig;
            // The container member here is privilegeConfig, while the field and property names use
            // PrivilegeType.
            _privilegeTypeConfig = configObj.privilegeConfig;
            _vipLevelConfig = configObj.vipLevelConfig;
            _strategyConfig = configObj.strategyConfig;
            _fAQConfig = configObj.fAQConfig;
            _fAQTypeConfig = configObj.fAQTypeConfig;
            _funcOpenNoticeConfig = configObj.funcOpenNoticeConfig;
            _loginRewardConfig = configObj.loginRewardConfig;
            _limitArenaConfigs = configObj.limitArenaConfig;
            _limitArenaRewardSettings = configObj.limitArenaRewardSetting;
            _limitArenaSettings = configObj.limitArenaSetting;
            _rechargeGrowthCardConfig = configObj.rechargeGrowthCardConfig;
            _monthCardConfig = configObj.monthCardConfig;
            _rechargeActivityConfig = configObj.rechargeActivityConfig;
            _rankingSetting = configObj.rankingSetting;
            _rankingAward = configObj.rankingAward;
            _limitTimeChallengeConfig = configObj.limitTimeChallengeConfig;
            _itemChangeSetting = configObj.itemChangeSetting;
            _memoryRoadRewardConfig = configObj.memoryRoadRewardConfig;
            _memoryRoadSetting = configObj.memoryRoadSetting;
            _memoryRoadStageConfig = configObj.memoryRoadStageConfig;
            _springCombinationConfig = configObj.springCombinationConfig;
            _videoRecordingSetting = configObj.videoRecordingSetting;
            _shareConfig = configObj.shareConfig;
            _soulResonanceConfig = configObj.soulResonanceConfig;
            _soulResonanceGroupConfig = configObj.soulResonanceGroupConfig;
            _soulResonanceLevelConfig = configObj.soulResonanceLevelConfig;
            _soulResonanceSetting = configObj.soulResonanceSetting;
            _unlimitFightConfig = configObj.unlimitFightConfig;
            _unlimitFightSetting = configObj.unlimitFightSetting;
            _gangLevelConfig = configObj.gangLevelConfig;
            _gangBuildConfig = configObj.gangBuildConfig;
            _gangBuildLevelConfig = configObj.gangBuildLevelConfig;
            _millionsFortuneSetting = configObj.millionsFortuneSetting;
            _gangLogConfig = configObj.gangLogConfig;
            _itemComposeConfig = configObj.itemComposeConfig;
            _itemDecomposeConfig = configObj.itemDecomposeConfig;
            _gangBattleSetting = configObj.gangBattleSetting;
            _gangBattleAwardConfig = configObj.gangBattleAwardConfig;
            _exceedGrowthConfig = configObj.exceedGrowthConfig;
            _exceedGrowthSetting = configObj.exceedGrowthSetting;
            _topArenaConfig = configObj.topArenaConfig;
            _topArenaSetting = configObj.topArenaSetting;
            _storePremiumConfig = configObj.storePremiumConfig;
            _rechargeCommoditySetting = configObj.rechargeCommoditySetting;
            _advanceTrialLevelConfig = configObj.advanceTrialLevelConfig;
            _advanceTrialBossConfig = configObj.advanceTrialBossConfig;
            _advanceTrialSetting = configObj.advanceTrialSetting;
            _specialStoreSetting = configObj.specialStoreSetting;
            _soulPressConfig = configObj.soulPressConfig;
            _soulPressSetting = configObj.soulPressSetting;
            // The container member is examTextConfig (singular), assigned to _examTextsConfig.
            _examTextsConfig = configObj.examTextConfig;
            _examSetting = configObj.examSetting;
            _throughBoundedSetting = configObj.throughBoundedSetting;
            // The container member is resourceUpdateSetting; the field keeps its own spelling,
            // _resouceUpdateSetting.
            _resouceUpdateSetting = configObj.resourceUpdateSetting;
            _worldBossSetting = configObj.worldBossSetting;
            _knifeConfig = configObj.knifeConfig;
            _knifeSkinConfig = configObj.knifeSkinConfig;
            // These three container members are capitalised, unlike the others read here.
            _skeletonSkillsConfig = configObj.SkeletonSkillsConfig;
            _skeletonConfig = configObj.SkeletonRighteousnessConfig;
            _skeletonSetting = configObj.SpiritSkeletonSetting;
            _warriorsSetting = configObj.warriorsSetting;
            _warriorsRatioKConfig = configObj.warriorsRatioKConfig;
            _hogyokuPowerConfig = configObj.hogyokuPowerConfig;
            _staticBloodConfig = configObj.staticBloodConfig;
            _ichigoTrialSetting = configObj.ichigoTrialSetting;
            _ichigoTrialSphereConfig = configObj.ichigoTrialSphereConfig;
            _titleConfig = configObj.titleConfig;
            _petBoniSetting = configObj.petBoniSetting;
            _archiveConfig = configObj.archiveConfig;
            _exploreCopyConfig = configObj.exploreCopyConfig;
            _exploreCopySetting = configObj.exploreCopySetting;
            _exploreCopyEventConfig = configObj.exploreCopyEventConfig;
        }

        // The second container supplies only the skill and monster tables.
        if (configObj2 != null)
        {
            _skillConfig = configObj2.skillConfig;
            _monsterConfig = configObj2.monsterConfig;
        }
    }


    /// <summary>
    /// Null until Preload, PreloadAsync or Load has run; LoadAsync alone does not fill it.
    /// </summary>
    public LanUtil LanUtil
    {
        get { return _lanUtil; }
    }
    /// <summary>
    /// Filled by the same loaders as LanUtil. It is null if only LoadAsync has run.
    /// </summary>
    public ResourcePathConfig ResourcePath
    {
        get { return _resourcePathConfig; }
    }
    /// <summary>
    /// Unlike the other getters, this one loads on demand. The first read may block on a
    /// synchronous load, and later reads return the cached object.
    /// </summary>
    public RandomNamesConfig RandomNames
    {
        get { LoadRandomNameConfig(); return _randomNameConfig; }
    }

    /// <summary>
    /// Never null, because the container is created with the manager; whether its templates are
    /// present depends on the LoadConversationConfig methods.
    /// </summary>
    public ConversationConfigs Conversation
    {
        get { return _conversationConfigs; }
    }

    /// <summary>
    /// This and the following plain getters return the field copied at load time, or null before a
    /// full load or when the containers were missing.
    /// </summary>
    public CharacterConfigs Character
    {
        get { return _characterConfig; }
    }
    public CharacterRankupConfigs CharacterStage
    {
        get { return _characterStageConfigs; }
    }
    public FriendshipConfigs Friendship
    {
        get { return _friendShipConfig; }
    }
    public FriendshipLevelConfigs FriendshipLevel
    {
        get { return _friendShipLevelConfig; }
    }
    public SceneConfigs Scene
    {
        get { return _sceneConfig; }
    }
    public LevelConfigs Level
    {
        get { return _levelConfig; }
    }
    public LevelSettings LevelSetting
    {
        get { return _levelSetting; }
    }

    public LevelDifficultyConfigs LevelDifficulty
    {
        get { return _levelDifficultyConfig; }
    }
    public ItemConfigs Item
    {
        get { return _itemConfig; }
    }
    public EquipmentRankupConfigs EquipStage
    {
        get { return _equipStageConfig; }
    }
    public EquipmentBreachConfigs EquipBreach
    {
        get { return _equipBreachConfig; }
    }
    public EquipmentUpgradeConfigs EquipUpgrade
    {
        get { return _equipUpgradeConfig; }
    }
    public GlobalSettings GlobalSetting
    {
        get { return _globalSetting; }
    }
    public SpringSettings SpringSetting
    {
        get { return _springSetting; }
    }
    public SpringConfigs SpringConfig
    {
        get { return _springConfig; }
    }
    public SpringCharacterConfigs SpringCharacter
    {
        get { return _springCharacter; }
    }
    public SystemBuffConfigs SystemBuff
    {
        get { return _systemBuff; }
    }
    public SoulTrialConfigs SoulTrial
    {
        get { return _soulTrial; }
    }
    public SoulTrialSettings SoulTrialSetting
    {
        get { return _soulTrialSetting; }
    }
    public StoreSettings StoreSetting
    {
        get { return _storeSetting; }
    }
    public StoreTypeConfigs StoreTypeConfig
    {
        get { return _storeTypecConfig; }
    }
    public StoreLevelConfigs StoreLevelConfig
    {
        get { return _storeLevelConfig; }
    }
    public CookingConfigs Cooking
    {
        get { return _cookingConfig; }
    }
    public CookingSettings CookSetting
    {
        get { return _cookingSetting; }
    }
    /// <summary>
    /// Returns the player-level table, not the level table; the level table is exposed as Level.
    /// </summary>
    public PlayerLevelConfigs LevelConfig
    {
        get { return _playerLevelConfig; }
    }
    public DestinyFightSettings DestinyFightSettings
    {
        get { return _destinySetting; }
    }
    public DestinyFightConfigs DestinyFightConfigs
    {
        get { return _destinyFight; }
    }
    /// <summary>
    /// Comes from the second container, so it can be null even after a successful load if only that
    /// container was missing.
    /// </summary>
    public MonsterConfigs MonsterConfig
    {
        get { return _monsterConfig; }
    }
    public DiscoveryConfigs DiscoveryConfigs
    {
        get { return _discoveryConfig; }
    }
    public NpcConfigs NpcConfig
    {
        get { return _npcConfig; }
    }

    public ExchangeConfigs ExchangeConfig
    {
        get { return _exchangeConfig; }
    }

    public ExchangeSettings ExchangeSetting
    {
        get { return _exchangeSettings; }
    }

    public ArenaConfigs ArenaConfig
    {
        get { return _arenaConfig; }
    }

    public ArenaSettings ArenaSetting
    {
        get { return _arenaSetting; }
    }

    /// <summary>
    /// Also from the second container, with the same null case as MonsterConfig.
    /// </summary>
    public SkillConfigs Skill
    {
        get { return _skillConfig; }
    }

    public GirlConfigs GirlConfig
    {
        get { return _girlConfig; }
    }

    public GirlSettings GirlSetting
    {
        get { return _girlSetting; }
    }

    public GirlFashionConfigs GirlFashionConfig
    {
        get { return _girlFashionConfigs; }
    }

    public GirlMoodConfigs GirlMoodConfig
    {
        get { return _girlMoodConfigs; }
    }

    public SoulAbilityConfigs SoulAbility
    {
        get { return _soulAbilityConfigs; }
    }

    public ButterflySettings ButterflySetting
    {
        get { return _butterflySettings; }
    }

    public SignInConfigs SignConfig
    {
        get { return _signConfigs; }
    }
    public SignInSettings SignSetting
    {
        get { return _signSettings; }
    }

    public IconConfigs IconConfig
    {
        get { return _iconConfigs; }
    }

    public AchievementConfigs AchievementConfig
    {
        get { return _achievementConfigs; }
    }

    public LotterySettings Lottery
    {
        get { return _lotterySettings; }
    }

    public AssistSkillConfigs AssistSkill
    {
        get { return _assistConfigs; }
    }

    public DiscoverySettings DiscoverySetting
    {
        get { return _discoverySetting; }
    }

    public CharacterSettings CharacterSetting
    {
        get { return _characterSetting; }
    }

    public TipsConfigs TipsConfig
    {
        get { return _tipsConfigs; }
    }

    public SoulAbilitySettings SoulAbilitySetting
    {
        get { return _soulAbilitySetting; }
    }

    public LotteryCharacterConfigs LotteryCharacterConfig
    {
        get { return _lotteryCharacterConfigs; }
    }

    public HitSoundConfigs HitSoundConfig
    {
        get { return _hitSoundConfigs; }
    }

    /// <summary>
    /// The full gang settings table. GangSetting below picks one entry from it.
    /// </summary>
    public GangSettings GangSettings
    {
        get { return _gangSettings; }
    }

    /// <summary>
    /// Looks up the entry with id 1 on every read. Before a full load, _gangSettings is null and
    /// this getter throws NullReferenceException instead of returning null.
    /// </summary>
    public GangSetting GangSetting
    {
        get { return _gangSettings.GetConfigById(1); }
    }

    public GangInstanceConfigs GangInstancesConfig
    {
        get { return _gangInstancesConfigs; }
    }

    public MonsterInLevelConfigs MonsterInLevelConfig
    {
        get { return _monsterInLevelConfigs; }
    }

    public DailyConfigs DailyConfig
    {
        get { return _dailyConfig; }
    }

    public DailySettings DailySetting
    {
        get { return _dailySetting; }
    }

    public SystemGlobalConfigs SystemGlobalConfig
    {
        get { return _systemGlobalConfig; }
    }

    public CookingLevelConfigs CookingLevelConfig
    {
        get { return _cookingLevelConfig; }
    }

    public CookingItemConfigs CookingItemConfig
    {
        get { return _cookingItemConfig; }
    }

    public CookingLive2DConfigs CookingLive2dConfig
    {
        get { return _cookingLive2dConfig; }
    }

    public ResultConfigs ResultConfig
    {
        get { return _resultConfig; }
    }

    public DeathPowerConfigs DeathPowerConfig
    {
        get { return _deathPowerConfig; }
    }

    public DeathPowerSettings DeathPowerSetting
    {
        get { return _deathPowerSetting; }
    }

    public SpecialTrainingSettings SpecialTrainingSetting
    {
        get { return _specialTrainingSetting; }
    }

    public GangBagConfigs GangBagConfig
    {
        get { return _gangBagConfig; }
    }

    public AnnouncementConfigs AnnouncementConfig
    {
        get { return _announcementConfig; }
    }

    /// <summary>
    /// Returns the PrivilegeTypeConfigs table, which the container stores as privilegeConfig.
    /// </summary>
    public PrivilegeTypeConfigs PrivilegeConfig
    {
        get { return _privilegeTypeConfig; }
    }

    public VipLevelConfigs VipLevelConfig
    {
        get { return _vipLevelConfig; }
    }

    public StrategyConfigs StrategyConfig
    {
        get { return _strategyConfig; }
    }

    public FAQConfigs FaqConfig
    {
        get { return _fAQConfig; }
    }

    public FAQTypeConfigs FaqTypeConfig
    {
        get { return _fAQTypeConfig; }
    }

    public FuncOpenNoticeConfigs FuncOpenNoticeConfig
    {
        get { return _funcOpenNoticeConfig; }
    }

    public LoginRewardConfigs LoginRewardConfig
    {
        get { return _loginRewardConfig; }
    }

    public LimitArenaConfigs LimitArenaConfig
    {
        get { return _limitArenaConfigs; }
    }

    public LimitArenaRewardSettings LimitArenaRewardSetting
    {
        get { return _limitArenaRewardSettings; }
    }

    public LimitArenaSettings LimitArenaSetting
    {
        get { return _limitArenaSettings; }
    }
    public RechargeGrowthCardConfigs RechargeGrowthCardConfig
    {
        get { return _rechargeGrowthCardConfig; }
    }

    public MonthCardConfigs MonthCardConfig
    {
        get { return _monthCardConfig; }
    }

    public RechargeActivityConfigs RechargeActivityConfig
    {
        get { return _rechargeActivityConfig; }
    }

    public RankingSettings RankingSetting
    {
        get { return _rankingSetting; }
    }

    public RankingAwards RankingAward
    {
        get { return _rankingAward; }
    }

    public LimitTimeChallengeConfigs LimitTimeChallengeConfig
    {
        get { return _limitTimeChallengeConfig; }
    }

    public ItemChangeSettings ItemChangeSetting
    {
        get { return _itemChangeSetting; }
    }

    public MemoryRoadSettings MemoryRoadSetting
    {
        get { return _memoryRoadSetting; }
    }

    public MemoryRoadStageConfigs MemoryRoadStageConfig
    {
        get { return _memoryRoadStageConfig; }
    }

    public MemoryRoadRewardConfigs MemoryRoadRewardConfig
    {
        get { return _memoryRoadRewardConfig; }
    }

    public SpringCombinationConfigs SpringCombinationConfig
    {
        get { return _springCombinationConfig; }
    }

    public VideoRecordingSettings VideoRecordingSetting
    {
        get { return _videoRecordingSetting; }
    }

    public ShareConfigs ShareConfig
    {
        get { return _shareConfig; }
    }

    public SoulResonanceConfigs SoulResonanceConfig
    {
        get { return _soulResonanceConfig; }
    }

    public SoulResonanceGroupConfigs SoulResonanceGroupConfig
    {
        get { return _soulResonanceGroupConfig; }
    }

    public SoulResonanceLevelConfigs SoulResonanceLevelConfig
    {
        get { return _soulResonanceLevelConfig; }
    }

    public SoulResonanceSettings SoulResonanceSetting
    {
        get { return _soulResonanceSetting; }
    }

    public UnlimitFightConfigs UnlimitFightConfig
    {
        get { return _unlimitFightConfig; }
    }

    public UnlimitFightSettings UnlimitFightSetting
    {
        get { return _unlimitFightSetting; }
    }

    public GangLevelConfigs GangLevelConfig
    {
        get { return _gangLevelConfig; }
    }

    public GangBuildConfigs GangBuildConfig
    {
        get { return _gangBuildConfig; }
    }

    public GangBuildLevelConfigs GangBuildLevelConfig
    {
        get { return _gangBuildLevelConfig; }
    }

    public MillionsFortuneSettings MillionsFortuneSetting
    {
        get { return _millionsFortuneSetting; }
    }

    public GangLogConfigs GangLogConfig
    {
        get { return _gangLogConfig; }
    }

    public ItemComposeConfigs ItemComposeConfig
    {
        get { return _itemComposeConfig; }
    }

    public ItemDecomposeConfigs ItemDecomposeConfig
    {
        get { return _itemDecomposeConfig; }
    }

    public GangBattleAwardConfigs GangBattleAwardConfig
    {
        get { return _gangBattleAwardConfig; }
    }

    public GangBattleSettings GangBattleSetting
    {
        get { return _gangBattleSetting; }
    }

    public ExceedGrowthConfigs ExceedGrowthConfig
    {
        get { return _exceedGrowthConfig; }
    }

    public ExceedGrowthSettings ExceedGrowthSetting
    {
        get { return _exceedGrowthSetting; }
    }

    public TopArenaConfigs TopArenaConfig
    {
        get { return _topArenaConfig; }
    }

    public TopArenaSettings TopArenaSetting
    {
        get { return _topArenaSetting; }
    }

    public StorePremiumConfigs StorePremiumConfig
    {
        get { return _storePremiumConfig; }
    }

    public RechargeCommoditySettings RechargeCommoditySetting
    {
        get { return _rechargeCommoditySetting; }
    }

    public AdvanceTrialLevelConfigs AdvanceTrialLevelConfig
    {
        get { return _advanceTrialLevelConfig; }
    }

    public AdvanceTrialBossConfigs AdvanceTrialBossConfig
    {
        get { return _advanceTrialBossConfig; }
    }

    public AdvanceTrialSettings AdvanceTrialSetting
    {
        get { return _advanceTrialSetting; }
    }
    public SpecialStoreSettings SpecialStoreSetting
    {
        get { return _specialStoreSetting; }
    }

    public SoulSuppressConfigs SoulPressConfig
    {
        get { return _soulPressConfig; }
    }

    public SoulSuppressSettings SoulPressSetting
    {
        get { return _soulPressSetting; }
    }

    public ExamTextConfigs ExamTextsConfig
    {
        get { return _examTextsConfig; }
    }

    public ExamSettings ExamSetting
    {
        get { return _examSetting; }
    }
    public ThroughBoundedSettings ThroughBoundedSetting
    {
        get { return _throughBoundedSetting; }
    }

    /// <summary>
    /// Comes from the full load, not the preload, so it is null until Load or LoadAsync has copied
    /// the first container.
    /// </summary>
    public ResourceUpdateSettings ResourceUpdateSetting
    {
        get { return _resouceUpdateSetting; }
    }

    public WorldBossSettings WorldBossSetting
    {
        get { return _worldBossSetting; }
    }

    public KnifeConfigs KnifeConfig
    {
        get { return _knifeConfig; }
    }

    public KnifeSkinConfigs KnifeSkinConfig
    {
        get { return _knifeSkinConfig; }
    }

    public SpiritSkeletonSkillsConfigs SkeletonSkillsConfig
    {
        get { return _skeletonSkillsConfig; }
    }

    /// <summary>
    /// Returns the SkeletonRighteousnessConfigs table, read from the container's
    /// SkeletonRighteousnessConfig member.
    /// </summary>
    public SkeletonRighteousnessConfigs SkeletonConfig
    {
        get { return _skeletonConfig; }
    }

    public SpiritSkeletonSettings SkeletonSetting
    {
        get { return _skeletonSetting; }
    }

    public WarriorsSettings WarriorsSetting
    {
        get { return _warriorsSetting; }
    }
    public WarriorsRatioKConfigs WarriorsRatioKConfig
    {
        get { return _warriorsRatioKConfig; }
    }
    public StaticBloodConfigs StaticBloodConfig
    {
        get { return _staticBloodConfig; }
    }

    public HogyokuPowerConfigs HogyokuPowerConfig
    {
        get { return _hogyokuPowerConfig; }
    }

    public IchigoTrialSettings IchigoTrialSetting
    {
        get { return _ichigoTrialSetting; }
    }

    public IchigoTrialSphereConfigs IchigoTrialSphereConfig
    {
        get { return _ichigoTrialSphereConfig; }
    }

    public TitleConfigs TitleConfig
    {
        get { return _titleConfig; }
    }

    public PetBoniSettings PetBoniSetting
    {
        get { return _petBoniSetting; }
    }

    public ArchiveConfigs ArchiveConfig
    {
        get { return _archiveConfig; }
    }

    public ExploreCopyConfigs ExploreCopyConfig
    {
        get { return _exploreCopyConfig; }
    }

    public ExploreCopySettings ExploreCopySetting
    {
        get { return _exploreCopySetting; }
    }

    /// <summary>
    /// The last table copied from the first container. It shares the same null rules as the other
    /// getters.
    /// </summary>
    public ExploreCopyEventConfigs ExploreCopyEventConfig
    {
        get { return _exploreCopyEventConfig; }
    }
}
