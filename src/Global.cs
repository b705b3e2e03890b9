/*
 * Gathers game-wide constants for time, fixed-point scaling, CSV layout, config and UI ids, cache
 * keys, and state-machine, audio and animator names, together with mutable static switches and a
 * few helpers. IsX86 inspects Unity's SystemInfo strings, TimeLongToString turns Unix seconds into
 * a local month-day-time string, and IsUiNeedAdaptive calls PlatformUtil.CheckIsNeedAdaptive once
 * and caches the answer behind isChecked. IsShieldId and IsShieldResourceIds test membership in
 * fixed id lists, but only while isCheckSexy is on; with it off, both return false for any id. The
 * public static fields are process-wide state that any caller can read or change.
 */
using UnityEngine;

using System.Text;

public static class Global
{
    /// <summary>
    /// This is a const, unlike the static bool switches further down, so it is fixed when the code
    /// is built and cannot be turned on at runtime.
    /// </summary>
    public const bool TASK_LOG = false;

    /// <summary>
    /// Durations are in seconds: ONE_HOUR is 60 × 60 and ONE_DAY is 24 × 3600. So 2 days and 3
    /// hours is 2 × 86400 + 3 × 3600 = 183600.
    /// </summary>
    public const int ONE_MINUTE = 60;
    public const int ONE_HOUR = 3600;
    public const int ONE_DAY = 86400;

    /// <summary>
    /// These two form a reciprocal pair for storing fractions as integers: 15000 × 0.0001f is about
    /// 1.5f, and 1.5f × 10000 is 15000. 0.0001 has no exact binary float form, so a value taken
    /// back from float to int should be rounded rather than truncated.
    /// </summary>
    public const float INT_TO_FLOAT_FACTOR = 0.0001f;
    public const int FLOAT_TO_INT_FACTOR = 10000;

    //---CSV FILE---//
    public const int CSV_PROPERTY_NAME_ROW = 1;
    public const int CSV_PROPERTY_TYPE_ROW = 2;
    public const int CSV_PROPERTY_TYPE1_ROW = 3;
    public const int CSV_IGNORED_ROW_COUNT = 5;
    public const int ITEM_MIN_ID = 1000;
    public const int MAX_NORMAL_BUFF_ID = 100;
    //--------------//

    //CONFIG ID
    public const int ITEM_TYPE_CONFIG_ID = 1;
    /// <summary>
    /// Together with ITEM_TYPE_CONFIG_ID above, the config ids run from 1 to 23 with no gap and no
    /// repeat, so a new entry needs the next unused number.
    /// </summary>
    public const int ITEM_CONFIG_ID = 2;
    public const int ICON_CONFIG_ID = 3;
    public const int FOOD_CONFIG_ID_SMALL = 4;
    public const int FOOD_CONFIG_ID_BIG = 5;
    public const int PASSIVE_SKILL_CONFIG_ID = 6;
    public const int ASSIST_SKILL_CONFIG_ID = 7;
    public const int CHARACTER_STAGE_ID = 8;
    public const int ITEM_RANK_CONFIG_ID = 9;
    public const int FRAGMENT_RANK_CONFIG_ID = 10;
    public const int GIRL_CONFIG_ID = 11;
    public const int GIRL2_CONFIG_ID = 12;
    public const int HOTSPRING_CONFIG_ID_1 = 13;
    public const int HOTSPRING_CONFIG_ID_2 = 14;
    public const int HOTSPRING_FACE_CONFIG_ID = 15;
    public const int GIRL_HEAD_CONFIG_ID = 16;
    public const int BUFF_CONFIG_ID = 17;
    public const int GANGICON_CONFIG_ID = 18;
	public const int SOUL_SKILL_CONFIG_ID = 19;
    public const int ITEM_CONFIG2_ID = 20;
    public const int ITEM_CONFIG3_ID = 21;
    public const int SOUL_RESONANCE_CONFIG_ID = 22;
    public const int EMOJI_CONFIG_ID = 23;

    /// <summary>
    /// This is a separate numbering from 1 to 9 that overlaps the config ids above. A value such as
    /// 2 means different things depending on which set it is compared with.
    /// </summary>
    public const int MAINUI_SUB_ID_EXP = 1;
    public const int MAINUI_SUB_ID_GOLD = 2;
    public const int MAINUI_SUB_ID_LINGZI = 3;
    public const int MAINUI_SUB_ID_SOUL = 4;
    public const int MAINUI_SUB_ID_ARENAPOINT = 5;
    public const int MAINUI_SUB_ID_STAR = 6;
    public const int MAINUI_SUB_ID_ENERGY = 7;
    public const int MAINUI_SUB_ID_CONTRIBUTION = 8;
    public const int MAINUI_SUB_ID_SOULTRIAL = 9;




	//Actor Fsm
	public const string ACTOR_BASE_FSM = "CharacterBaseFSM";
	public const string PLAYER_CONTROLL_FSM = "PlayerControllFsm";

	//Auto Attack FSM
	public const string AUTO_ATTACK_FSM = "AutoAttackFSM";
	public const string AUTO_ATTACK_BASIC_FSM = "AutoAttackBasicFSM";
	public const string AUTO_ATTACK_NORMAL_FSM = "AutoAttackNormalFSM";
	public const string AUTO_ATTACK_ADVANCED_FSM = "AutoAttackAdvancedFSM";
	
	public const string AI_MANUAL_MODE = "enableManualMode";

	public const string PLAYER_COMMAND_FSM = "PlayerCommandFSM";

	public const string PLAYER_SIMULATE_FSM = "PlayerBehaviorSimulateFSM";

    //------------------------------//
    //文件后缀
    public const string TEXT_SUFFIX = ".txt";
    /// <summary>
    /// Each suffix includes its leading dot, so it joins straight onto a bare name. LZHAM_SUFFIX
    /// holds the same string as GamePath.LZHAM.
    /// </summary>
    public const string ASSET_BUNDLE_SUFFIX = ".assetbundle";
    public const string LZHAM_SUFFIX = ".lzham";
    public const string DLL_SUFFIX = ".dll";
    //------------------------------//


    //文件夹及路径
    public const string GAME_DATA_PATH = "/GameData/";
    /// <summary>
    /// DATA_PATH and DISPOSITION_DATA_PATH hold the same value, as do ABCONFIG and
    /// GamePath.AB_CONFIG_NAME.
    /// </summary>
    public const string DATA_PATH = "/AssetBundles/";
    public const string DEPENDENCY = "dependency";
    public const string ABCONFIG = "abconfig";
    public const string DISPOSITION_DATA_PATH = "/AssetBundles/";
    public const string ASSETS_RES_FILE = "rcjassetsresfiles";
    public const int ASSETS_THRESHOLD_SIZE = 300;
    //------------------------------//

    //配置文件
    public const string CONVERSATION_CONFIG = "ConversationConfig";
    public const string PASSIVE_SKILL_TEMPLATE = "PassiveSkillConfig";
    public const string BUFF_TEMPLATE = "BuffConfig";
    public const string TASK_TEMPLATE = "GuideConfig";
    public const string SCENE_BUFF_TEMPLATE = "SceneBuffConfig";
    public const string SCENE_SKILL_TEMPLATE = "SceneSkillConfig";
    //------------------------------//

    //游戏版本和文件状态
    public const string GAME_VERSION = "gameversion";
    public const string GAME_VERSION_SERVER = "GameVersionServer";
    public const string ASSET_BUNDLE_STATES = "AssetBundleStates";
    public const string ASSET_BUNDLE_STATES_SERVER = "AssetBundleStatesServer";
    public const string DEFAULT_ASSET_BUNDLE_STATES = "DefaultABStates";
    public const string APK_URLS = "ApkUrls";
    //------------------------------//

    //程序集
    public const string ASSEMBLY_DLL = "Assembly-CSharp";
    /// <summary>
    /// This resolves to "Assembly-CSharp.dll", Unity's default name for the compiled game-scripts
    /// assembly.
    /// </summary>
    public const string ASSEMBLY_DLL_FULL_NAME = ASSEMBLY_DLL + DLL_SUFFIX;
    //------------------------------//


    public const string HTTP_LOG_CACHE = "Cache/HttpLogCache";
    /// <summary>
    /// The cache keys here share the "Cache/" prefix, except LOGIN_ANNOUNCEMENT, SERVER_LIST and
    /// LAST_SERVER, which do not carry it.
    /// </summary>
    public const string DEBUG_MODE = "Cache/DebugMode";
    public const string COOK_CACHE = "Cache/CookCache";
    public const string BUTTERFLY_CACHE = "Cache/ButterflyCache";
    public const string ARENA_CACHE = "Cache/ArenaCache";
    public const string MISSION_CACHE = "Cache/MissionCache";
    public const string SOULTRIAL_CACHE = "Cache/SoulTrialCache";
    public const string ASSISTCHARACTER_CACHE = "Cache/AssistCharacterCache";
    public const string GANGACTIVITY_CACHE = "Cache/GangActivityCache";
    public const string FRIEND_SHIP_CACHE = "Cache/FriendShipCache";
    public const string ACCOUNTS_CACHE = "Cache/AccountsCache";
    public const string LAST_ACCOUNT_CACHE = "Cache/LastAccountCache";
    public const string TASK_FINISH_INFO = "Cache/TaskFinishInfo";
    public const string LIMIT_ARENA_CACHE = "Cache/LimitArenaCache";
    public const string GAME_SETTING_CACHE = "Cache/GameSettingCache";
    public const string MEMORY_ROAD_CACHE = "Cache/MemoryRoadCache";
    public const string SERVER_LIST_CACHE = "Cache/ServerListCache";
    public const string ACTIVITY_CACHE = "Cache/ActivityCache";
    public const string UNLIMIT_CACHE = "Cache/UnlimitCache";
    public const string ADVANCE_TRIAL_CACHE = "Cache/AdvanceTrialCache";
    public const string AUTO_BATTLE_SETTING_CACHE = "Cache/AutoBattleSetting";
    public const string TOP_ARENA_CACHE = "Cache/TopArenaCache";
    public const string WARRIORS_CACHE = "Cache/WarriorsCache";
    public const string GANG_NOTICE_CACHE = "Cache/GangNoticeCache";
    public const string SOUL_PRESS_CACHE = "Cache/SoulPressCache";
    public const string WORLDBOSS_CACHE = "Cache/WorldBossCache";
    public const string KNIFE_CACHE = "Cache/KnifeCache";
    public const string NO_BUNDLE_SETTING = "Cache/NoBundlePath";
    public const string CS_SHADER_PATH = "Cache/CsAndShaderPath";
    public const string CACHE_UPDATE_AB = "Cache/UpdateAB";
    public const string CACHE_LOGOUT = "Cache/LogOut";
    public const string LOGIN_ANNOUNCEMENT = "announcement";
    public const string SERVER_LIST = "ServerList";
    public const string LAST_SERVER = "AreaInfo";
    public const string APPLE_UNFINISHED_PURCHASE_RECEIPT_CACHE = "Cache/AppleUnfinishedPurchaseReceipt";
    public const string LOGIN_LOG_CACHE = "Cache/LoginLogCache";
    public const string SUB_LEVEL_CACHE = "Cache/SubLevelCache";


    /// <summary>
    /// Unlike the constants, these switches are static fields and can change at runtime. DEBUG
    /// starts on, while LOG, DATA_LOG and AUTO_GAME start off.
    /// </summary>
    public static bool DEBUG = true;
    public static bool LOG = false;
    public static bool DATA_LOG = false;
    public static bool AUTO_GAME = false;
    public const string DLL_VERSION = "Config/DllVersion";
    
    //------------------AUDIO------------------
    public const string DEFAULT_AUDIO_BUS = "Default";
    public const string BATTLE_AUDIO_GROUP = "BattleFx";

    public const string BACKGROUND_MUSIC_CONTROLLER = "BackgroundMusicPlaylistController";
    public const string VOICE_PLAYLIST_CONTROLLER = "VoicePlaylistController";
    public const string DIALOG_VOICE_PLAYLIST_CONTROLLER = "DialogVoicePlaylistController";
    public const string GUIDE_VOICE_PLAYLIST_CONTROLLER = "GuideVoicePlaylistController";

    public const string BACKGROUND_MUSIC_PLAYLIST = "Background playlist";
    public const string VOICE_PLAYLIST = "Voice playlist";
    public const string GUIDE_VOICE_PLAYLIST = "Guide voice playlist";
    public const string DIALOG_VOICE_PLAYLIST = "Dialog voice playlist";

    /// <summary>
    /// These dotted names follow the same form as ANIMATOR_STATE_STAND: the part before the dot
    /// names the layer or sub-machine, and the part after names the state.
    /// </summary>
    public const string ATTACK_PHASE_1 = "Attack.attack1";
    public const string ATTACK_PHASE_2 = "Attack.attack2";
    public const string ATTACK_PHASE_3 = "Attack.attack3";
    public const string ATTACK_PHASE_4 = "Attack.attack4";

    public const string ANIMATOR_STATE_STAND = "Base Layer.stand";
    public const string ANIMATOR_SKILL_ATTACK_PARAM = "skillAttack";
    public const string ANIMATOR_SKILL_ATTACK_P2_PARAM = "skillAttackP2";
    public const string ANIMATOR_ATTACK_ID_PARAM = "attackId";


    public const string COOK_LIVE2D_PATH_LUQIYA = "Live2d/Cooking/luqiya/";
    public const string COOK_LIVE2D_PATH_ZHIJI = "Live2d/Cooking/zhiji/";

    /// <summary>
    /// MONO_LOAD_FAIL is declared on the next line, but it is const, so this field starts out as
    /// "fail" until something assigns a path.
    /// </summary>
    public static string mono_load_dll_path = MONO_LOAD_FAIL;
    public const string MONO_LOAD_FAIL = "fail";
    public static bool IsInAudit = false;
    public const string GAME_ALIAS = "lhsl";
    public const LanguageType LANGUAGE_TYPE= LanguageType.SimpleChinese;

    /// <summary>
    /// One builder is shared by every caller and is created holding the ten characters
    /// "0123456789". Its contents persist between uses, so a caller must clear or overwrite it
    /// before relying on it, and it has no locking, so it should be used from one thread at a time.
    /// </summary>
    public static StringBuilder defaultStringBuilder = new StringBuilder("0123456789");

    /// <summary>
    /// The three-argument Color constructor sets alpha to 1, so these are opaque red and opaque
    /// green.
    /// </summary>
    public static readonly Color LOCKED_COLOR = new Color(1, 0, 0);
    public static readonly Color UNLOCKED_COLOR = new Color(0, 1, 0);
    private static bool _is64bit = false;

    private static bool _isCached = false;

    public static StringBuilder defaultStringBuilder2 = new StringBuilder();

    public static bool OPEN_ASYNC_LOAD = false;
    /// <summary>
    /// Either of two tests returns true. First, a processor string that lacks "ARM" and names one
    /// of the listed x86 vendors or "x86" counts; the test is case-sensitive, so a string with
    /// lowercase "arm" is not excluded by it. Second, whatever the processor, a device model
    /// containing any of the three listed substrings counts. For example, processor "ARMv7 VFPv3"
    /// with an unlisted model returns false.
    /// </summary>
    public static bool IsX86()
    {
        string processorType = SystemInfo.processorType;

        if (!processorType.Contains("ARM"))
        {
            if (processorType.Contains("Intel") || processorType.Contains("AMD") || processorType.Contains("x86"))
                return true;
        }

        string deviceModel = SystemInfo.deviceModel;
        if (deviceModel.Contains("Droid4X") || deviceModel.Contains("iToolsAVM") || deviceModel.Contains("SYD"))
        {
            return true;
        }
        return false;
    }
    public static bool Is64Bit()
    {
        return false;
    }

    /// <summary>
    /// 获取设备型号
    /// </summary>
    public static string device = string.Empty;
    /// <summary>
    /// 获取设备操作系统
    /// </summary>
    public static string os = string.Empty;
    /// <summary>
    /// Builds 1970-01-01, converts it with the current time zone (a DateTime of unspecified kind is
    /// treated as UTC), then adds timeUx seconds, using the offset in force at that epoch date. The
    /// output has month, day and 24-hour time but no year: in a zone at UTC+8 with no daylight
    /// saving, 3600 gives "01月01日 09:00:00".
    /// </summary>
    public static string TimeLongToString(long timeUx)
    {
        return System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(timeUx).ToString("MM月dd日 HH:mm:ss");
    }
  
    private static AdaptiveMachine _adaptive;
    public static bool isChecked = false;
    public static bool isEnableAtlasUnloader = false;
    /// <summary>
    /// The getter is lazy: the first read calls PlatformUtil.CheckIsNeedAdaptive and stores the
    /// result in _adaptive, and later reads return the stored value. isChecked is public, so
    /// setting it back to false makes the next read run the check again.
    /// </summary>
    public static AdaptiveMachine IsUiNeedAdaptive
    {
        get
        {
        
            if (!isChecked)
            {
                _adaptive = PlatformUtil.CheckIsNeedAdaptive();
                isChecked = true;
            }
            return _adaptive;
        }
    }
    // 动态开关
    public static bool isPowerFull = false;
    /// <summary>
    /// These runtime switches start off. isCheckSexy gates both IsShieldId and IsShieldResourceIds.
    /// </summary>
    public static bool isCheckSexy = false;
    /// <summary>
    /// This unsorted list is searched linearly by System.Array.IndexOf, so order does not matter
    /// and a new id can go anywhere in it.
    /// </summary>
    private static int[] ShieldIds = { 55, 11671, 11701, 16671, 16701, 45093, 45096, 60010,  60011, 23,10771, 15771, 16792, 
       20911,20933,20943,20953,20963,20973, 21731,21741,21751, 21761, 21771, 21811, 23221,
23232, 23242, 23252, 23262, 23272, 25832, 25842, 25852, 25862, 25872, 28711, 28722, 28733, 28743, 28753, 28763, 28773,
       40162, 40364, 47 ,25321, 25332, 25342, 25352, 25362, 25372, 60014, 60015 };
    /// <summary>
    /// While isCheckSexy is off, this returns false for every id without searching. With it on, the
    /// result is list membership: 55 gives true and 56 gives false.
    /// </summary>
    public static bool IsShieldId(int id)
    {
        if (!isCheckSexy)
        {
            return false;
        }
        return System.Array.IndexOf(ShieldIds, id) != -1;
    }
    private static int[] ShieldResourceIds = { 30004 ,30005 };
    /// <summary>
    /// The six sprite names sit in a public, non-readonly array, so any caller can replace its
    /// entries.
    /// </summary>
    public static string[] CharacterItemChipSprites = { "item_piece_box01", "item_piece_box04", "item_piece_box05", "item_piece_box06", "item_piece_box07", "item_piece_box08" };
    /// <summary>
    /// This uses the same gate as IsShieldId but its own two-entry list. With isCheckSexy on, 30004
    /// gives true; with it off, every id gives false.
    /// </summary>
    public static bool IsShieldResourceIds(int resourceId)
    {
        if (!isCheckSexy)
        {
            return false;
        }
        return System.Array.IndexOf(ShieldResourceIds, resourceId) != -1;
    }
}
