/*
 * Static bridge between the game and a per-channel SDK connector chosen at startup. InitSDK reads
 * the platform type from a config text file, adds the matching connector component to a persistent
 * object and stores it in shared static state. Most other methods either forward to that connector
 * (login, logout, pay, exit, voice listening) or receive results and pass them on to game
 * managers. Channel-label checks decide feature flags such as recharge, adaptation and voice.
 * InitSDK must run before any forwarding method, and Init only does work once a connector exists.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlatformUtil
{
    /// <summary>
    /// Set by InitSDK; reset to Default on each call before the config file is read.
    /// </summary>
    public static PlatformUtil.Platform platform = PlatformUtil.Platform.Default;

    public static string rechargeCallBackUrl = string.Empty;

    public const string DEFAULT = "pf_android_daldemex_ssjxbt";

    public const string LOGOUT_SWITCH_ACCOUNT = "SwitchAccount";

    public const string TENCENT_PLATFORM = "pf_android_tencent";

    public const string BAIDU_PLATFORM = "pf_android_baidu";

    public const string UC_PLATFORM = "pf_android_uc";

    public const string Q360_PLATFORM = "pf_android_360";

    public const string LESHI_PLATFORM = "pf_android_leshi";

    public const string IQIYI_PLATFORM = "pf_android_iqiyi";

    public const string OPPO_PLATFORM = "pf_android_oppo";

    public const string HUAWEI_PLATFORM = "pf_android_huawei";

    public const string MEIZU_PLATFORM = "pf_android_mz";

    public const string XIAOMI_PLATFORM = "pf_android_xiaomi";

    public const string JINLI_PLATFORM = "pf_android_jingli";

    public const string KUPAD_PLATFORM = "pf_kupad";

    public const string TT_PLATFORM = "pf_tt";

    public const string VIVO_PLATFORM = "pf_android_vivo";

    public const string ZHISHANG_PLATFORM = "pf_zhishang";

    public const string YUMI_PLATFORM = "pf_yumi";

    public const string CHUJIAN_PLATFORM = "pf_android_chujian";

    public const string PLATFORM_4399 = "pf_android_4399";

    public const string ANFENG_PLATFORM = "pf_anfeng";

    public const string LINYOU_PLATFORM = "pf_linyou";

    public const string XIONGMAOWAN_PLATFORM = "pf_xiongmaowan";

    public const string YOUMI_PLATFORM = "pf_youmi";

    public const string PENGYOUWAN_PLATFORM = "pf_pyw";

    public const string PAPA_PLATFORM = "pf_papa";

    public const string YIJIE_PLATFORM = "pf_yijie";

    public const string PLATFORM_CONFIG = "Config/PlatformConfig";

    public const string PACKAGE_MARK = "Config/PackageMark";

    public const string CHANNEL_CONFIG = "ChannelConfig";

    public const string CHANNEL_VERSION = "Config/ChanelVersion";

    public const string CHUJIAN_IOS_PLATFORM = "pf_ios_chujian";

    private static bool _isSwitchAccount = false;

    /// <summary>
    /// Null until InitSDK picks SDK or LengJing; methods that dereference it directly need it set
    /// first.
    /// </summary>
    private static SDKConnectorInterface _sdkConnector = null;

    private static GameObject _sdkObject;

    private static GameObject _catchExceptionObject;

    /// <summary>
    /// Starts empty, so IsRechargeOpen treats every channel as open until this list holds labels.
    /// </summary>
    private static List<string> _closeRechargeChannelList = new List<string>();

    public static GameObject Adapter_Go;

    private static TimerEvent _timer;

    /// <summary>
    /// One entry of the Config/ChanelVersion JSON list, matched on the chanel field by
    /// GetChanelVersion.
    /// </summary>
    public class ChanelVersion
    {
        public string chanel;

        public int version;

        public bool isMini;

        public string extra1;

        public string extra2;

        public int extra3;

        public int extra4;

        public ChanelVersion()
        {
        }
    }

    public enum Platform
    {
        Default,
        LengJing,
        SDK
    }

    /// <summary>
    /// GetPlatform casts the connector's integer to this enum, so 0, 1 and 2 map to None, QQ and
    /// Weixin in declaration order.
    /// </summary>
    public enum ePlatform
    {
        None,
        QQ,
        Weixin
    }

    public PlatformUtil()
    {
    }

    /// <summary>
    /// Reloads the whole list on every call and scans it in order. It returns the first entry whose
    /// chanel equals the argument, or null, with a warning, when nothing matches; a failed load
    /// returns null with no warning.
    /// </summary>
    public static PlatformUtil.ChanelVersion GetChanelVersion(string chanel)
    {
        List<PlatformUtil.ChanelVersion> list = JsonUtility.Load<List<PlatformUtil.ChanelVersion>>("Config/ChanelVersion");
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            PlatformUtil.ChanelVersion item = list[i];
            if (item.chanel == chanel)
            {
                return item;
            }
        }
        Debug.LogWarningFormat("failed to find chanelVersion:{0}", new object[]
        {
            chanel
        });
        return null;
    }

    /// <summary>
    /// Safe to repeat for the two holder objects, which are created and marked DontDestroyOnLoad
    /// only when missing. Each call with SDK or LengJing adds a new connector component and stores
    /// it.
    /// </summary>
    public static void InitSDK()
    {
        if (PlatformUtil._sdkObject == null)
        {
            PlatformUtil._sdkObject = new GameObject("SDK_Object");
            UnityEngine.Object.DontDestroyOnLoad(PlatformUtil._sdkObject);
        }
        // Default applies when the config text is null or empty.
        PlatformUtil.platform = PlatformUtil.Platform.Default;
        string text = ResourceManager.LoadTextFile("Config/PlatformConfig", ".txt");
        if (!string.IsNullOrEmpty(text))
        {
            // The file text must exactly match a Platform member name, for example "SDK",
            // otherwise Enum.Parse throws.
            PlatformUtil.platform = (PlatformUtil.Platform)Enum.Parse(typeof(PlatformUtil.Platform), text);
        }
        Debug.LogFormat("---InitSDK platform:{0}----", new object[]
        {
            PlatformUtil.platform
        });
        // Default adds no component, so _sdkConnector keeps its previous value, which is null on
        // the first call.
        if (PlatformUtil.platform == PlatformUtil.Platform.SDK)
        {
            PlatformUtil._sdkConnector = PlatformUtil._sdkObject.AddComponent<SDKConnector>();
        }
        else if (PlatformUtil.platform == PlatformUtil.Platform.LengJing)
        {
            PlatformUtil._sdkConnector = PlatformUtil._sdkObject.AddComponent<LengJingConnector>();
        }
        if (Adapter_Go == null)
        {
            Adapter_Go = new GameObject("Adapter_Go");
            Adapter_Go.AddComponent<AdaptiveListener>();
            UnityEngine.Object.DontDestroyOnLoad(Adapter_Go);
        }
    }

    public static void Init()
    {
        // Does nothing until InitSDK has created the object and chosen a connector.
        if (PlatformUtil._sdkObject == null || PlatformUtil._sdkConnector == null)
        {
            return;
        }
        PlatformUtil._sdkConnector.Init();
    }

    private static void LoadChannelConfig()
    {
        // Expects a JSON array of channel labels whose recharge is closed.
        string text = Singleton<ResourceManager>.Instance.LoadTextAsset("ChannelConfig");
        PlatformUtil._closeRechargeChannelList = JsonMapper.ToObject<List<string>>(text);
    }

    public static void Login(string param = "")
    {
        PlatformUtil._sdkConnector.Login(param);
        HttpLogMgr.SendLog(HttpLogMgr.LOG_TYPE.LOGIN_SDK, "sdk登录", 0, string.Empty);
    }

    /// <summary>
    /// Callback path for a finished SDK login: logs the step, then hands all SDK fields to
    /// LoginManager for server-side checking.
    /// </summary>
    public static void OnLogin(string userId, string channel, string token, string productCode, string channelLabel, string userName, string customParams)
    {
        HttpLogMgr.SendLog(HttpLogMgr.LOG_TYPE.LOGIN_SELF, "登录自己服务器验证", 0, string.Empty);
        Singleton<LoginManager>.Instance.OnLogin(userId, channel, token, productCode, channelLabel, userName, customParams);
    }

    public static void Logout(string reason = "")
    {
        PlatformUtil._sdkConnector.Logout(reason);
    }

    public static void OnLogout(string reason = "")
    {
        Singleton<LoginManager>.Instance.OnLogout(reason);
    }

    public static void ShowUserCenter()
    {
        PlatformUtil._sdkConnector.ShowUserCenter();
        if (Global.DEBUG)
        {
            Debug.LogWarning("no platform support show user center");
        }
    }

    /// <summary>
    /// Example: if the list holds "pf_android_uc" and the connector reports that label, this
    /// returns false.
    /// </summary>
    public static bool IsRechargeOpen()
    {
        string channelLabel = PlatformUtil.GetChannelLabel();
        return !PlatformUtil._closeRechargeChannelList.Contains(channelLabel);
    }

    /// <summary>
    /// Builds two JSON payloads for the connector. extData carries the numeric identifiers and
    /// productId, and extInfo carries display data such as player, server, VIP level and gang name.
    /// Note that Pay takes unitname before cnt, unlike this method's parameter order.
    /// </summary>
    public static void Recharge(int total, int productId, int cnt, string unitname)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        PlayerBaseInfo info = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo;
        int serverId = info.ServerId;
        long accountId = info.AccountId;
        long playerId = info.PlayerId;
        ServerInfo curServer = Singleton<LoginManager>.Instance.CurServer;
        // Looks up the server by the player's own ServerId plus the current server's name, and its
        // name goes into servername.
        ServerInfo serverInfo = Singleton<LoginManager>.Instance.GetServerInfo(serverId, curServer.name);
        dictionary.Add("gamealias", "lhsl");
        dictionary.Add("serverid", serverId.ToString());
        dictionary.Add("accountid", accountId.ToString());
        dictionary.Add("playerid", playerId.ToString());
        dictionary.Add("productid", productId.ToString());
        Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
        dictionary2.Add("soulnum", info.Soul.ToString());
        dictionary2.Add("servername", serverInfo.name);
        dictionary2.Add("playername", info.PlayerName);
        dictionary2.Add("playerlevel", info.PlayerLevel.ToString());
        dictionary2.Add("viplevel", info.VipLevel.ToString());
        dictionary2.Add("platformid", Singleton<LoginManager>.Instance.PlatformId);
        dictionary2.Add("productName", unitname);
        string gangLeaderAccountName = Singleton<LoginManager>.Instance.GangLeaderAccountName;
        string text = string.Empty;
        // The gang name is read only when LoginManager has a non-empty GangLeaderAccountName;
        // otherwise gangname is sent as an empty string.
        if (!string.IsNullOrEmpty(gangLeaderAccountName))
        {
            GangDetailInfo gangDetail = Singleton<GameManager>.Instance.GangMgr.GangDetail;
            GangInfo info2 = gangDetail.Info;
            text = info2.Name;
        }
        dictionary2.Add("gangname", text);
        string extData = JsonMapper.ToJson(dictionary);
        string extInfo = JsonMapper.ToJson(dictionary2);
        if (Global.LOG)
        {
            Debug.Log("Pay: total:" + total + " productId:" + productId + " cnt: " + cnt + " unitname: " + unitname);
        }
        PlatformUtil._sdkConnector.Pay(total, productId, unitname, cnt, extData, extInfo);
    }

    public static void QuitGame()
    {
        PlatformUtil._sdkConnector.Exit();
    }

    public static void OnQuitGame()
    {
        Singleton<GameManager>.Instance.OnQuitGame();
    }

    public static void ReleaseResource()
    {
        PlatformUtil._sdkConnector.ReleaseResource();
    }

    /// <summary>
    /// Without a connector this falls back to the DEFAULT label, so every label-based check below
    /// still gets a non-null string.
    /// </summary>
    public static string GetChannelLabel()
    {
        if (PlatformUtil._sdkConnector == null)
        {
            Debug.LogFormat("PlatformUtil _sdkConnector is null  GetChannelLabel:{0} ", new object[]
            {
                "pf_android_daldemex_ssjxbt"
            });
            return "pf_android_daldemex_ssjxbt";
        }
        return PlatformUtil._sdkConnector.GetChannelLabel();
    }

    public static bool IsEnabled()
    {
        return !(PlatformUtil._sdkConnector == null);
    }

    public static bool CanPurchase()
    {
        return true;
    }

    /// <summary>
    /// Substring match, so any label that contains pf_android_tencent, not only that exact one,
    /// counts as Tencent.
    /// </summary>
    public static bool IsTencentPlatform()
    {
        string channelLabel = PlatformUtil.GetChannelLabel();
        return channelLabel.Contains("pf_android_tencent");
    }

    public static bool IsChujianIosPlatform()
    {
        string channelLabel = PlatformUtil.GetChannelLabel();
        return channelLabel.Contains("pf_ios_chujian");
    }

    public static bool IsQQPlatform()
    {
        PlatformUtil.ePlatform platform = PlatformUtil.GetPlatform();
        return platform == PlatformUtil.ePlatform.QQ;
    }

    public static bool IsWXPlatform()
    {
        PlatformUtil.ePlatform platform = PlatformUtil.GetPlatform();
        return platform == PlatformUtil.ePlatform.Weixin;
    }

    /// <summary>
    /// Returns None when no connector exists, so the QQ and WX checks are false in that case.
    /// </summary>
    private static PlatformUtil.ePlatform GetPlatform()
    {
        if (PlatformUtil._sdkConnector == null)
        {
            return PlatformUtil.ePlatform.None;
        }
        return (PlatformUtil.ePlatform)PlatformUtil._sdkConnector.GetPlatform();
    }

    /// <summary>
    /// Non-Tencent channels always get an empty string without querying the connector.
    /// </summary>
    public static string GetNickName()
    {
        if (!PlatformUtil.IsTencentPlatform())
        {
            return string.Empty;
        }
        return (!(PlatformUtil._sdkConnector == null)) ? PlatformUtil._sdkConnector.GetNickName() : string.Empty;
    }

    public static void StartListen()
    {
        PlatformUtil._sdkConnector.StartListener();
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the forwarded value is "1" to
    /// "99".
    /// </summary>
    public static void VoiceVolumChange1()
    {
        PlatformUtil.VoiceVolumChange(UnityEngine.Random.Range(1, 100).ToString());
    }

    public static void StopListen()
    {
        PlatformUtil._sdkConnector.EndListener();
    }

    public static void VoiceResult(string str)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceResult(str);
    }

    public static void VoiceVolumChange(string value)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceVolumChange(value);
    }

    /// <summary>
    /// Exact equality, unlike the Contains-based Tencent check; any other label makes this a no-op.
    /// </summary>
    public static void ShiMingCheck()
    {
        string channelLabel = PlatformUtil.GetChannelLabel();
        if (channelLabel == "pf_android_4399")
        {
            PlatformUtil._sdkConnector.ShimingCheck4399();
        }
    }

    internal static AdaptiveMachine CheckIsNeedAdaptive()
    {
        return PlatformUtil.getIsNeedAndroid();
    }

    /// <summary>
    /// True for nine exact labels (uc, oppo, 360, huawei, mz, leshi, iqiyi, baidu, xiaomi) or any
    /// Tencent-containing label.
    /// </summary>
    public static bool IsAndroidAdaptive()
    {
        string channelLabel = PlatformUtil.GetChannelLabel();
        return channelLabel == "pf_android_uc" || channelLabel == "pf_android_oppo" || channelLabel == "pf_android_360" || channelLabel == "pf_android_huawei" || channelLabel == "pf_android_mz" || channelLabel == "pf_android_leshi" || channelLabel == "pf_android_iqiyi" || channelLabel == "pf_android_baidu" || channelLabel == "pf_android_xiaomi" || PlatformUtil.IsTencentPlatform();
    }

    /// <summary>
    /// Uses the same label set as IsAndroidAdaptive, so both always agree.
    /// </summary>
    public static bool IsOpenSouGou()
    {
        string channelLabel = PlatformUtil.GetChannelLabel();
        return channelLabel == "pf_android_uc" || channelLabel == "pf_android_oppo" || channelLabel == "pf_android_360" || channelLabel == "pf_android_huawei" || channelLabel == "pf_android_mz" || channelLabel == "pf_android_leshi" || channelLabel == "pf_android_iqiyi" || channelLabel == "pf_android_baidu" || channelLabel == "pf_android_xiaomi" || PlatformUtil.IsTencentPlatform();
    }

    /// <summary>
    /// Returns VivoX21 only when three conditions hold: the channel is adaptive, a connector
    /// exists, and the connector reports exactly "vivo". Every other case gives None; for example,
    /// an adaptive uc channel reporting "oppo" gives None.
    /// </summary>
    private static AdaptiveMachine getIsNeedAndroid()
    {
        if (!PlatformUtil.IsAndroidAdaptive())
        {
            return AdaptiveMachine.None;
        }
        if (PlatformUtil._sdkConnector == null)
        {
            return AdaptiveMachine.None;
        }
        string text = PlatformUtil._sdkConnector.getIsNeedAndroid();
        if (text == "vivo")
        {
            return AdaptiveMachine.VivoX21;
        }
        return AdaptiveMachine.None;
    }
}
