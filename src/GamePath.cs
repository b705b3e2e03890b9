/// <summary>
/// Holds the project's asset-path strings, file suffixes, naming postfixes and format templates as
/// constants, plus two helpers that classify an asset path by substring. Templates containing {0}
/// or {1} are filled with string.Format; for example, string.Format(UI_PREFAB_PATH_TEMP, EN) gives
/// "Assets/Resources/Prefabs_EN/UI/". The language suffixes such as EN and French make up the
/// LanguageVersion array, which ContainsLanguageSign scans, while IsResourcesAsset checks for the
/// Resources root. Several constants are built from others at compile time, and several hold
/// identical values under different names, so changing one does not change its twins.
/// </summary>
public class GamePath
{
    /// <summary>
    /// 资产路径
    /// </summary>
    public const  string CONFIG_OBJECT_PATH = "Assets/Resources/Prefabs/Config/ResourcePath/";
    public const string PREFABS_PATH = "Assets/Resources/Prefabs/";
    public const string RESOURCES_LIST_PATH = "Assets/UI/Atlas/";
    //资源预处理路径
    public const string Reset = "";
    public const string EN = "_EN";


    /// <summary>
    /// Each entry is a language suffix followed by a slash, so a match needs the suffix to end a
    /// folder name: "Prefabs_EN/UI" contains "_EN/", but "Prefabs_ENX/UI" does not. French,
    /// Deutschlan and the rest are declared further down, but they are const, so their values are
    /// fixed at compile time and are already set when this static array is built. The field is
    /// static and not readonly, so replacing it or its entries changes what ContainsLanguageSign
    /// reports.
    /// </summary>
    public static string[] LanguageVersion = new string[] {
        EN + "/",
        French + "/",
        Deutschlan + "/",
        Russian + "/",
        TaiWan + "/",
        Thai + "/"
    };
    //Res文件夹下文件名
    public const string French = "_French";
    public const string Deutschlan = "_Deutschlan";
    public const string Russian = "_Russian";
    public const string TaiWan = "_TaiWan";
    public const string Thai = "_Thai";
    /// <summary>
    /// Returns true as soon as any LanguageVersion entry occurs anywhere in assetPath, and returns
    /// false if the loop finds none. string.Contains compares ordinally and is case-sensitive, so
    /// "prefabs_en/" is not matched. assetPath must not be null, because Contains is called on it
    /// directly.
    /// </summary>
    public static bool ContainsLanguageSign(string assetPath)
    {
        foreach (string str in LanguageVersion)
        {
            if (assetPath.Contains(str))
                return true;
        }
        return false;
    }
    /// <summary>
    /// This is a substring test, not a prefix test: a path containing "Assets/Resources/" anywhere
    /// counts. Because the trailing slash is required, the bare folder path "Assets/Resources"
    /// returns false, and a null path throws.
    /// </summary>
    public static bool IsResourcesAsset(string assetPath)
    {
        return assetPath.Contains("Assets/Resources/");
    }

    /// <summary>
    /// Formatting with a folder name gives, for instance, "Assets/Resources/Prefabs/" for
    /// "Prefabs". Each RESOUCES_OUT_* value equals the last segment of the matching RESOUCES_*
    /// relative path below, as ConfigObj does for Config/ConfigObj.
    /// </summary>
    public const string RESOUCES_ROOT = "Assets/Resources/{0}/";
    public const string RESOUCES_CONFIG_BUNLDS_ROOT = "ConfigBunlds/";
    public const string RESOUCES_OUT_CONFIG = "ConfigObj";
    public const string RESOUCES_OUT_CONFIG2 = "ConfigObj2";
    public const string RESOUCES_OUT_GLOBALSTRING = "GlobalStringObj";
    public const string RESOUCES_OUT_BUFF = "BuffConfig";
    public const string RESOUCES_OUT_PASSIVESKILL = "PassiveSkillConfig";
    public const string RESOUCES_OUT_RANDOM_NAME = "RandomNamesObj";
    /// <summary>
    /// These relative paths carry no extension, and each suffix constant below starts with its dot,
    /// so plain concatenation gives names such as "Config/ConfigObj.asset".
    /// </summary>
    public const string RESOUCES_CONFIG = "Config/ConfigObj";
    public const string RESOUCES_CONFIG2 = "Config2/ConfigObj2";
    public const string RESOUCES_GLOBALSTRING = "GlobalString/GlobalStringObj";
    public const string RESOUCES_BUFF = "Json/Skill/BuffConfig";
    public const string RESOUCES_PASSIVESKILL = "Json/Skill/PassiveSkillConfig";
    public const string RESOUCES_RANDOM_NAME = "Other/RandomNamesObj";
    public const string RESOUCES_ASSET_SUFFIX = ".asset";
    public const string RESOUCES_TEXT_SUFFIX = ".txt";
    /// <summary>
    /// The iOS suffix is the same string as LZHAM further down and Global.LZHAM_SUFFIX, so all
    /// three have to be changed together to stay equal.
    /// </summary>
    public const string RESOUCES_LZMA_ANDROID_SUFFIX = ".lzma";
    public const string RESOUCES_LZMA_IOS_SUFFIX = ".lzham";

    //------------------角色----------------
    public const string CHARACTER_PREFAB_ROOT_TEMP = "Assets/Resources/Prefabs{0}/Character/";
    public const string CHARACTER_ANIMATIONS_TEMPLATE_ROOT = "Assets/Animations/Character/Template/";
    /// <summary>
    /// Prefabs{0} places the language suffix directly after the folder name with no separator.
    /// Formatting with French gives "Assets/Resources/Prefabs_French/UI/", the folder form that the
    /// LanguageVersion entries match.
    /// </summary>
    public const string UI_PREFAB_PATH_TEMP = "Assets/Resources/Prefabs{0}/UI/";
    public const string UI_PREFAB_MAIN_PATH_TEMP = "Assets/Resources/Prefabs{0}/UI/Main/Panel/";
    public const string UI_PANEL_PREFABS_RAW = "Assets/UI/PanelPrefabs/";
    public const string UI_PANEL_PREFABS_RAW_TEMP = "Assets/UI/PanelPrefabs{0}/";
    public const string UI_UPDATE_PREFAB = "Assets/Resources/Prefabs{0}/UI/GameUpdate/Root/";
    public const string PREFAB_SHARE_PATH_TEMP = "Assets/Resources/SharePrefab/ResourceList/";
    public const string PREFABS_SHARE_PATH = "Assets/Resources/Prefabs/";
    /// <summary>
    /// This concatenates at compile time to "Assets/Resources/Prefabs/Character" with no trailing
    /// slash. CHARACTER_PREFAB_ROOT and CHARACTER_PREFAB_PATH name the same folder with a slash, so
    /// a file name appended to this one needs a separator first.
    /// </summary>
    public const string PREFABS_SHARE_CHARACTER_PATH = PREFABS_SHARE_PATH + "Character";
    /// <summary>
    /// This is an alias of PREFABS_PATH, so despite its name it has no {0} placeholder, and
    /// string.Format returns it unchanged.
    /// </summary>
    public const string PREFABS_UI_PATH_TEMP = PREFABS_PATH;
    public const string ATLAS_PATH = "Assets/UI/Atlas/";
    public const string ATLAS_PATH_TEMP = "Assets/UI/Atlas{0}/";
    public const string PREFABS_ROOT_RAW_PATH = "/Backup/";
    public const string SCENES_PATH = "Assets/Scenes/";
    public const string RESOURCE_PATH_OBJECT_PATH = "ResourcePathConfigObj.asset";
    public const string SAFE_PREFAB_POSTFIX = "_Safe";
    public const string SHARE_PREFAB_POSTFIX = "_Share";
    public const string CHARACTER_PREFAB_ROOT = "Assets/Resources/Prefabs/Character/";
    public const string CHARACTER_SPRITE_ROOT = "Assets/Sprites/Character/";
    public const string CHARACTER_ANIMATIONS_ROOT = "Assets/Animations/Character/";
    public const string ATLAS_SPRITE_PREFAB_PATH = "Assets/Resources/Prefabs/UI/Atlas/";
    public const string SPRITE_ROOT = "Assets/Sprites/";


    public const string CHARACTER_STAND = "Safe";
    public const string CHARACTER_EFFECT = "Normal";
    public const string ANIMATIONS_RUN = "Run";
    public const string ANIMATIONS_STAND = "Stand";
    public const string ANIM_POSTFIX = ".anim";
    public const string META_POSTFIX = ".meta";
    /// <summary>
    /// PREFABS_PATH, PREFABS_SHARE_PATH, ACTOR_PREFABS_ROOT_PATH and PREFABS_ROOT_PATH all hold
    /// this same string. PREFAB_ROOT_PATH names the same folder without the final slash.
    /// </summary>
    public const string ACTOR_PREFABS_ROOT_PATH = "Assets/Resources/Prefabs/";
    public const string MATERIAL_POSTFIX = ".mat";
    public const string TEXTURE_FILE_POSTFIX = ".png";
    public const string PREFAB_FILE_POSTFIX = ".prefab";
    public const string PREFABS_ROOT_PATH = "Assets/Resources/Prefabs/";
    public const string PREFABS_ROOT_BACK_PATH = "/Backup/Prefabs/";
    public const string TK2D_SPRITE_COLLECTION_ROOT_PATH = "Assets/Sprite Collection/";
    public const string MATERIAL_PATH = "Assets/Materials/";
    public const string SPRITE_ROOT_PATH = "Assets/Sprites/";
    public const string UI_PREFAB_PATH = "Assets/Resources/Prefabs/UI/";
    public const string ETC_SHADER_POSTFIX = "_ETC";
    public const string ETC_RGB_TEXTURE = "_etcC";
    public const string ETC_A_TEXTURE = "_etcA";
    public const string PALETTE_INDEX_TEXTURE = "_pI";
    public const string PALETTE_COLOR_TEXTURE = "_pC";
    public const string ALPHA_TEXTURE = "_AlphaTex";
    public const string MAINTEX_TEXTURE = "_MainTex";
    public const string SET_TEXTURE_FUNCTION = "set_TextureId";
    public const string TEXTURE_INDEX_PROPERTY = "textureId";
    public const string SPRITE_CURVE_PROPERTY = "m_Sprite";
    public const string ACTOR_TEXURES_POSTFIX = "-Texture";
    /// <summary>
    /// "_Safe" + "-Texture" joins at compile time into "_Safe-Texture".
    /// </summary>
    public const string SAFE_ACTOR_TEXTURES_POSTFIX = SAFE_PREFAB_POSTFIX + ACTOR_TEXURES_POSTFIX;
    /// <summary>
    /// "_pC" + "_0" gives "_pC_0", and SHARED_TEXTURE_PI likewise gives "_pI_0".
    /// </summary>
    public const string SHARED_TEXTURE_PC = PALETTE_COLOR_TEXTURE + "_0";
    public const string SHARED_TEXTURE_PI = PALETTE_INDEX_TEXTURE + "_0";
    public const string ACTOR_SPRITE_ROOT_PATH = "Assets/Sprites/Character/";
    /// <summary>
    /// This is a regular expression whose alternatives are each anchored with ^, so only the start
    /// of a name is tested. "BattleExtra01" matches through the ^Battle branch before ^BattleExtra
    /// is tried, "BuffIcon" matches ^Buff, and "MyBattle" does not match. The outer parentheses
    /// form capture group 1, which holds the matched prefix.
    /// </summary>
    public const string SPECIAL_ACTOR_PREFAB = "(^AssistSkill|^Battle|^BattleExtra|^Buff|^GuideFX)";
    public const string ASSIST_SKILL = "AssistSkill";
    public const string DEFAULT_PATH = "DefaultPath";
    public const string COMPRESS_DEFAULT_PATH = "CompressDefaultPath";
    public const string COMPRESS_PATH = "CompressPath";
    public const string PATH = "Path";
    public const string LZMA = "Lzma";
    public const string LZ4 = "Lz4";
    public const string BK = "BK";
    /// <summary>
    /// string.Format(FOLD_TEMP, LZMA, PATH) gives "/Lzma/Path/", while FOLD_TEMP1 with the same
    /// arguments gives "Lzma/Path" without surrounding slashes.
    /// </summary>
    public const string FOLD_TEMP = "/{0}/{1}/";
    public const string FOLD_TEMP1 = "{0}/{1}";
    public const string FINAL_DEFAULT_PATH = "/FinalDefaultPath/";
    public const string FINAL_DEFAULT_NAME = "FinalDefaultPath";
    public const string FINAL_DEFAULT_PATH_BK = "/FinalDefaultPath(BK)/";
    public const string FINAL_PATH = "/FinalPath/";
    public const string FINAL_PATH_NAME = "FinalPath";
    public const string OBB_ROOT = "/ObbFile/";
    public const string FOLDER_POSTFIX = "/";
    public const string PREFAB_ROOT_PATH = "Assets/Resources/Prefabs";
    public const string ANIMATOR_CONTROLLER_SUFFIX = ".controller";
    public const string SCENE_SUFFIX = ".unity";
    public const string DEFAULT_PATH_AB_MAP = "Assets/BundleManager/DefaultPathABMap.txt";
    public const string PATH_AB_MAP = "Assets/BundleManager/PathABMap.txt";
    public const string AB_CONFIG_NAME = "abconfig";
    public const string AB_CONFIG_PATH = "Assets/BundleManager/ABConfig.asset";
    public const string SHORTENBUNDLENAME_CONFIG_PATH = "Assets/BundleManager/ShortenBundleNameConfig.asset";
    /// <summary>
    /// These equal PALETTE_INDEX_TEXTURE and PALETTE_COLOR_TEXTURE. etcA has no leading underscore,
    /// so a Contains test for it also matches names carrying ETC_A_TEXTURE ("_etcA").
    /// </summary>
    public const string pI = "_pI";
    public const string pC = "_pC";
    public const string etcA = "etcA";
    public const string OPEN_VIDEO_PATH = "/Raw Resources/OpenVideo/Bleach.mp4";
    public const string ASSETBUNDLE_OVERRIDE_CONFIG = "Assets/Editor/Config/AssetBundleOverrideConfig.asset";
    public const string CHARACTER_PREFAB_PATH = "Assets/Resources/Prefabs/Character/";
    public const string CHARACTER_ANIMATION_PATH = "Assets/Animations/Character/";
    public const string UN_OPEN_ASSET = "Assets/BundleManager/UnOpenAsset.txt";
    public const string MINI_ASSET = "Assets/BundleManager/MiniAsset.txt";
    public const string NEW_ACTOR_SHARED_RESOURCE_CONFIG_PATH = "Assets/Editor/Config/ActorSharedResourceConfig1.asset";
    public const string ACTOR_SHARED_RESOURCE_CONFIG_PATH = "Assets/Editor/Config/ActorSharedResourceConfig.asset";
    public const string CHARACTER_BUNDLE_PREFIX = "Character.";
    public const string RESOURCE_BATTLE = "Battle";
    public const string RESOURCE_BATTLE_EXTRA = "BattleExtra";
    public const string RESOURCE_SHARE = "_Share";
    public const string PLAY_EFFECT = "PlayEffect";
    public const string PLAY_EFFECT_FOLLOWED = "PlayEffectFollowed";
    public const string PLAY_SCREEN_EFFECT = "PlayScreenEffect";
    public const string FIRE = "Fire";
    /// <summary>
    /// SCENES is declared later but is const, so this resolves at compile time to
    /// "Assets/Resources/Prefabs/Scenes" with no trailing slash.
    /// </summary>
    public const string SCENE_PREFAB_PATH = PREFABS_PATH + SCENES;
    public const string ASSET_BUNDLE_OVERRIDE_CONFIG_PATH = "Assets/Editor/Config/AssetBundleOverrideConfig.asset";
    public const string PATH_CONFIG1 = "Assets/Resources/Prefabs/Config/Config/";
    public const string PATH_CONFIG2 = "Assets/Resources/Prefabs/Config/Config2/";
    public const string PATH_GLOBALSTRING = "Assets/Resources/Prefabs/Config/GlobalString/";
    public const string PATH_OTHER = "Assets/Resources/Prefabs/Config/Other/";


    /// <summary>
    /// {0} is a folder under Resources. With "Prefabs/Config", PATH_CONFIG1_TEMP gives
    /// "Assets/Resources/Prefabs/Config/Config/", the same string as PATH_CONFIG1.
    /// </summary>
    public const string PATH_PATH_CONFIG =  "Assets/Resources/{0}/";
    public const string PATH_CONFIG1_TEMP = "Assets/Resources/{0}/Config/";
    public const string PATH_CONFIG2_TEMP = "Assets/Resources/{0}/Config2/";
    public const string PATH_GLOBALSTRING_TEMP = "Assets/Resources/{0}/GlobalString/";
    public const string PATH_OTHER_TEMP = "Assets/Resources/{0}/Other/";
    public const string PATH_OBJECT_PATH_TEMP = CONFIG_OBJECT_PATH;


    public const string CONFIG_OBJECT_FILE = "ConfigObj.asset";
    public const string CONFIG_OBJECT_FILE2 = "ConfigObj2.asset";
    public const string CONFIG_OBJECT_GLOBALSTRING = "GlobalStringObj.asset";
    public const string CONFIG_OBJECT_RANDOMNAME = "RandomNamesObj.asset";
    public const string SCENES = "Scenes";
    public const string SPRITES_ENVIRONMENT = "Sprites/Environment";
    public const string ENVIRONMENT = "Environment";
    public const string SCENE_POSTFIX = ".unity";
    public const string PASSIVE_SKILL_CHECK_CONFIG_PATH = "Config/PassiveSkillCheckConfig";
    public const string BUFF_CONFIG_PATH = "Prefabs/Config/Json/Skill/BuffConfig";
    public const string MAIN_KEY = "ID";
    /// <summary>
    /// This is the same 10000 scale as Global.FLOAT_TO_INT_FACTOR, so 2500 is one quarter of
    /// PERCENT.
    /// </summary>
    public const int PERCENT = 10000;
    public const int MAX_TEXTURE_SIZE = 2048;
    /// <summary>
    /// This begins with ETC_RGB_TEXTURE's "_etcC", so a Contains or StartsWith test for that
    /// shorter string also accepts names carrying this one. Where the two must be told apart, test
    /// for this longer string first.
    /// </summary>
    public const string ETC_RGB_NO_ALPHA_TEXTURE = "_etcC(RGB)";
    public const string LIVE_2D_TEXTURE = "_live2D";
    public const string SUB_PACKAGE_CONFIG_PATH = "Assets/Resources/Config/SubPackageConfig.txt";
    /// <summary>
    /// These are aliases of RESOURCE_BATTLE and RESOURCE_BATTLE_EXTRA. The *_TEXTURE constants
    /// below append "-Texture", giving "Battle-Texture", "BattleExtra-Texture" and "Buff-Texture".
    /// </summary>
    public const string GLOBAL_BATTLE_RESOURCE = GamePath.RESOURCE_BATTLE;
    public const string GLOBAL_BATTLE_EXTRA_RESOURCE = GamePath.RESOURCE_BATTLE_EXTRA;
    public const string BUFF_EFFECT_RESOURCE = "Buff";
    public const string GLOBAL_BATTLE_RESOURCE_TEXTURE = GLOBAL_BATTLE_RESOURCE + "-Texture";
    public const string GLOBAL_BATTLE_EXTRA_RESOURCE_TEXTURE = GLOBAL_BATTLE_EXTRA_RESOURCE + "-Texture";
    public const string BUFF_EFFECT_RESOURCE_TEXTURE = BUFF_EFFECT_RESOURCE + "-Texture";
    public const string TEXTURE_NORMAL_POSTFIX = "normal";
    public const string TEXTURE_SAFE_POSTFIX = "safe";
    /// <summary>
    /// ANIMATION_POSTFIX, TEXTURE_POSTFIX and SOUND_OP_POSTFIX each begin with this '-', so
    /// splitting "Battle-Texture" on it yields "Battle" and "Texture".
    /// </summary>
    public const char POSTFIX_SEPARATOR = '-';
    public const string ANIMATION_POSTFIX = "-Anim";
    public const string TEXTURE_POSTFIX = "-Texture";
    public const string SOUND_OP_POSTFIX = "-Op";
    /// <summary>
    /// Unity's Object.Instantiate names a copy after its source plus this suffix, so removing it
    /// from "Hero(Clone)" gives back "Hero".
    /// </summary>
    public const string INSTANCE_POSTFIX = "(Clone)";
    public const string LZHAM = ".lzham";
    /// <summary>
    /// With the arguments "a", "b" and "c", JOINT_TEMP gives "ab", JOINT_TEMP1 gives "a_b",
    /// JOINT_TEMP2 gives "a/bc" and JOINT_TEMP3 gives "abc".
    /// </summary>
    public const string JOINT_TEMP = "{0}{1}";
    public const string JOINT_TEMP1 = "{0}_{1}";
    public const string JOINT_TEMP2 = "{0}/{1}{2}";
    public const string JOINT_TEMP3 = "{0}{1}{2}";
    /// <summary>
    /// Unlike UI_PREFAB_MAIN_PATH_TEMP, which ends in "Panel/", these two panel paths have no
    /// trailing slash. Both take the language suffix for {0}.
    /// </summary>
    public const string MAIN_SCENE_PANEL_PATH = "Assets/Resources/Prefabs{0}/UI/Main/Panel";
    public const string BATTLE_SCENE_PANEL_PATH = "Assets/Resources/Prefabs{0}/UI/Battle/Panel";
    public const string COMPRESS_ASSETBUNDLE = "CompressAssetBundle.txt";
    public const string LAST_COMPRESS_ASSETBUNDLE = "Assets/BundleManager/LastCompressAssetBundle.txt";
    public const string CHAR_SPRITE_AB_PREFIX = "a.s.c";
}
