//*************************************************************************
//	创建日期:	2021/09/01
//	文件名称:	Android平台SDK渠道SDK
//*************************************************************************

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Security.Cryptography;
using LitJson;


using UnityEngine;

/// <summary>
/// SDK联系器
/// </summary>
public class SDKConnector : MonoBehaviour, SDKConnectorInterface
{
    #region 枚举

    /// <summary>
    /// 混合模式 需要aar实现
    /// </summary>
    public enum PayType
    {
        /// <summary>
        /// OnPayType sets these from the strings "0", "1" and "2", in declaration order.
        /// </summary>
        ApplePay, // TP支付
        GooglePay,  //google支付
        SDKInPay,//SDK支付
    }

    #endregion

    #region 私有成员
    private const string CRYPTO_KEY = "#)";
    /// <summary>
    /// Reused by SendRoleInfo and cleared at the start of each call, so it only ever holds the
    /// latest role report.
    /// </summary>
    private Dictionary<string, string> _customDict = new Dictionary<string, string>();
    /// <summary>
    /// Filled by Init from the Java side's GetChannelLabel.
    /// </summary>
    private string _channelLabel = string.Empty;
    private string _appKey = "";
    private MD5CryptoServiceProvider _md5Provider = new MD5CryptoServiceProvider();
    private GameVersion1 _gameVersionOld = new GameVersion1(2, 9, 230);

    /// <summary>
    /// Static, so the pay type from the latest OnPayType callback is shared by every instance and
    /// outlives this component.
    /// </summary>
    private static PayType _payType = PayType.ApplePay;

    #endregion

    #region SDK联系器接口实现

    #region 生命周期

    /// <summary>
    /// Subscribes to the game-init event before asking Java to initialize. GameInitializer.Instance
    /// is dereferenced without a check, so it must exist when this component wakes.
    /// </summary>
    private void Awake()
    {
        var gameInitializer = GameInitializer.Instance;
        gameInitializer.GameInitEvent += OnGameInit;
        InitSDK();
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    private void InitSDK()
    {
        // Every Java call creates the class and instance proxies inside using blocks, so the JNI
        // references are released right after the call. Each bridge method below follows the same
        // pattern against the SDKManager singleton.
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("Init");
            }
        }
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void Init()
    {
        // Init dereferences GameManager, its MainPlayer, RechargeMgr and LoginManager without
        // checks, so all of them must exist when it runs. Each call adds the handlers again, and
        // calling it twice would send every report twice.
        _channelLabel = GetChannelLabel();
        var gameMgr = GameManager.Instance;
        gameMgr.GameStartEvent += OnGameStart;
        gameMgr.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChange;
        gameMgr.RechargeMgr.OnRechargeSuccessEvent += OnRechargeSuccessEvent;
        var loginMgr = LoginManager.Instance;
        loginMgr.OnLoginResultEvent += OnLoginResultEvent;


    }

#endregion
    /// <summary>
    /// Removes each handler added by Awake and Init. A manager that is null at this point is
    /// skipped.
    /// </summary>
    private void OnDestroy()
    {
        var gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.GameStartEvent -= OnGameStart;
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChange;
            gameMgr.RechargeMgr.OnRechargeSuccessEvent -= OnRechargeSuccessEvent;

        }

        GameInitializer gameInitializer = GameInitializer.Instance;
        if (gameInitializer)
        {
            gameInitializer.GameInitEvent -= OnGameInit;
        }
        var loginMgr = LoginManager.Instance;
        if(loginMgr)
        {
            loginMgr.OnLoginResultEvent -= OnLoginResultEvent;
        }
    }

    /// <summary>
    /// 角色属性变化
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    private void OnPlayerAttributeChange(PlayerAttributeType type, int value)
    {
        // Only level changes trigger a report. The value argument is ignored because SendRoleInfo
        // reads the level again from PlayerInfo.
        if (type == PlayerAttributeType.Level)
        {
            SendRoleInfo(RoleInfoType.LevelUp);
        }
    }
    /// <summary>
    /// 游戏初始化事件
    /// </summary>
    private void OnGameInit()
    {
        // Sends statistics event GameLoaded (2) when GameInitializer raises its init event.
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("SendStatisticsEvent", (int) StatisticsEventType.GameLoaded);
            }
        }

    }

    /// <summary>
    /// 充值成功
    /// </summary>
    /// <param name="result"></param>
    private void OnRechargeSuccessEvent(RechargeResult result)
    {
        // A failed recharge sends nothing.
        if (!result.isSuccess)
        {
            return;
        }
        var dic = new Dictionary<string, string>();
        dic.Add("orderId",result.orderId);
        // The currency amount is cast to int before being turned into a string, which drops any
        // fractional part.
        dic.Add("amount",((int)result.currencyAmount).ToString());
        dic.Add("commodityId" , result.commodityId.ToString());
        var customInfoJson = LitJson.JsonMapper.ToJson(dic);
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // Only the event type PaySuccess (1) is passed to Java.
                sdkObj.Call("SendStatisticsEvent", (int) StatisticsEventType.PaySuccess);
            }
        }
    }

    /// <summary>
    /// 登录结果
    /// </summary>
    /// <param name="result"></param>
    private void OnLoginResultEvent( LoginResult result )
    {
        // Counts only a platform login that is not a reconnect, so automatic reconnects are not
        // reported as new logins.
        if (result == LoginResult.PlatformLoginSuccess )
        {
            if (!LoginManager.Instance.IsReconnectLogin)
            {
                using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
                {
                    using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
                    {
                        sdkObj.Call("SendStatisticsEvent", (int) StatisticsEventType.LoginSuccess);

                    }
                }
                             
                HttpLogMgr.SendLog(9, "sdk更新登录成功状态");
            }
        }
    }

    #region 用户接口

    /// <summary>
    /// 游戏开始
    /// </summary>
    private void OnGameStart(bool isInit)
    {
        // Sends nothing when isInit is false. On the initial start, the report type is
        // CreatePlayer if a character was just created, and Login otherwise.
        if (isInit)
        {
            if (LoginManager.Instance.IsCreatePlayerSuccess)
            {
                SendRoleInfo(RoleInfoType.CreatePlayer);
            }
            else
            {
                SendRoleInfo(RoleInfoType.Login);

            }
        }
    }

    /// <summary>
    /// 登陆
    /// </summary>
    public void Login(string customparams)
    {
        // A reconnecting auto-login goes through LoginRapidly and drops customparams. Otherwise
        // the params are passed to the Java Login call.
        if (LoginManager.Instance.IsReconnectAutoLogin)
        {
            LoginRapidly();
        }
        else
        {
            
            using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
            {
                using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
                {
                    sdkObj.Call("Login",customparams);
                }
            }
        }
    }

    /// <summary>
    /// Real time since startup, recorded when a rapid login begins. It is unaffected by
    /// Time.timeScale.
    /// </summary>
    private float loginStartTime;
    /// <summary>
    /// 快速登录
    /// </summary>
    private void LoginRapidly()
    {
        // The time is recorded before the Java call is made.
        loginStartTime = Time.realtimeSinceStartup;
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("LoginRapidly");
            }
        }
    }
    /// <summary>
    /// 登出
    /// </summary>
    /// <param name="reason"></param>
    public void Logout(string reason = "")
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("Logout");
            }
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("QuitGame");
            }
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void ReleaseResource()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("ReleaseResource");
            }
        }
    }

    /// <summary>
    /// 上报角色信息
    /// </summary>
    /// <param name="roleInfoType"></param>
    private void SendRoleInfo(RoleInfoType roleInfoType)
    {
        // Cleared first because Dictionary.Add throws on a duplicate key and the dictionary is
        // shared across reports.
        _customDict.Clear();
        var mgr = GameManager.Instance;
        var info = mgr.MainPlayer.PlayerInfo;
        var serverId = info.ServerId;
        var accountId = info.AccountId;
        var playerName = info.PlayerName;
        var playerId = info.PlayerId;
        var playerLevel = info.PlayerLevel;
        var chargeNum = info.Charge;
        var soulNum = info.Soul;
        var goldNum = info.Gold;
        var vipLevel = info.VipLevel;
        var experience = info.Exp;
        // Fight ability is truncated to an int for the report.
        var power = (int)mgr.MainPlayer.FightAbility;
        
        var gangLeaderName = LoginManager.Instance.GangLeaderAccountName;
        
        
        var gangLevel = 0;
        long gangId = 0;
        var gangName = string.Empty;
        // A non-empty gang leader name is the test for gang membership. Without one, the report
        // sends id 0, an empty name and level 0.
        if (!string.IsNullOrEmpty(gangLeaderName))//是否有帮派
        {
            var gangDetail = mgr.GangMgr.GangDetail;
            gangLevel = gangDetail.Level;
            var gangInfo = gangDetail.Info;
            gangId = gangInfo.GangId;
            gangName = gangInfo.Name;
        }
        // Every value is a string, so the JSON is a flat object of string fields. For example, a
        // LevelUp report carries "type":"4".
        _customDict.Add("type", ((int) roleInfoType).ToString());
        _customDict.Add("serverid", serverId.ToString());
        _customDict.Add("accountid", accountId.ToString());
        _customDict.Add("playername", playerName.ToString());
        _customDict.Add("playerid", playerId.ToString());
        _customDict.Add("playerlevel", playerLevel.ToString());
        _customDict.Add("platformid", LoginManager.Instance.PlatformId);
        _customDict.Add("rolecreatetime", LoginManager.Instance.RoleCreateTime.ToString());
        _customDict.Add("chargenum", chargeNum.ToString());
        _customDict.Add("soulnum", soulNum.ToString());
        _customDict.Add("goldnum", goldNum.ToString());
        _customDict.Add("viplevel", vipLevel.ToString());
        _customDict.Add("experience", experience.ToString());
        _customDict.Add("gangid", gangId.ToString());
        _customDict.Add("gangname", gangName.ToString());
        _customDict.Add("ganglevel", gangLevel.ToString());
        // The leader's account name goes under the key gangleaderid, or an empty string when there
        // is none.
        _customDict.Add("gangleaderid", gangLeaderName ?? string.Empty);
        _customDict.Add("power", power.ToString());
        ServerInfo server = LoginManager.Instance.CurServer;
        // Looks up the server by the player's server id and the current server's name, which means
        // CurServer must not be null. If nothing is found, "default" is sent as the server name.
        ServerInfo serverInfo = LoginManager.Instance.GetServerInfo(serverId, server.name);
        if (serverInfo != null)
        {
            _customDict.Add("servername", serverInfo.name);
        }
        else
        {
            _customDict.Add("servername", "default");
        }
        var json = LitJson.JsonMapper.ToJson(_customDict);
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("SendRoleInfo", json);
            }
        }
    }
    /// <summary>
    /// 充值 需要实现异步回调
    /// </summary>
    /// <param name="total"></param>
    /// <param name="productId"></param>
    /// <param name="unitName"></param>
    /// <param name="cnt"></param>
    /// <param name="callbackInfo"></param>
    /// <param name="extInfo"></param>
    public void Pay(int total, int productId, string unitName,int cnt, string callbackInfo, string extInfo)
    {
       
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // Java receives total, productId, cnt, callbackInfo and extInfo in that order;
                // unitName is not passed.
                sdkObj.Call("Pay", total, productId,cnt,callbackInfo,extInfo);
            }
        }
    }

    private string _uintNameCache = string.Empty;//缓存当前支付物品名
    private string _callbackInfoCache = string.Empty;//缓存当前支付回调信息
    private string _extInfoCache = string.Empty;//缓存当前支付扩展信息

    private int _totalCache;//缓存当前支付总价
    private int _productIdCache;//缓存当前商品苹果ios specId
    private int _cntCache;//缓存当前购买数量


    #endregion
    
    private void OnLogout(string msg)
    {
        // Hands the SDK's logout message to PlatformUtil unchanged.
        PlatformUtil.OnLogout(msg);
    }

    /// <summary>
    /// 更新支付方式
    /// </summary>
    public void UpdatePayType()
    {
    }

    #endregion


    #region 生命周期
    
    private void OnApplicationPause(bool paused)
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // Passes every pause and resume to Java with the paused flag.
                sdkObj.Call("OnApplicationPause",paused);
            }
        }
    }
    
    private void OnApplicationQuit()
    {
        // Sends a QuitGame (8) role report. This reads GameManager's main player, so those objects
        // must still exist at quit time.
        SendRoleInfo( RoleInfoType.QuitGame );
    }
    #endregion

    #region SDK接口回调

    /// <summary>
    /// 登录成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnLoginSuccess(string msg)
    {
        // Expects every key read below to be present as a JSON string. If one is missing or of
        // another type, LitJson throws before PlatformUtil.OnLogin runs.
        JsonData dataObject = LitJson.JsonMapper.ToObject(msg);
        var username =(string)dataObject["username"];//用户名
        var uid =    (string)dataObject["uid"];//接入商用户的id
        var channelid =   (string)dataObject["channelid"];//平台id
        var productid =   (string)dataObject["productcode"];//游戏id
        var session =    (string)dataObject["token"];//用户的登陆session即token
        var channeluid =   (string)dataObject["channeluid"];//渠道用户的id
        var customparams = (string)dataObject["customparams"];//开发商透传参数
        var channellabel = (string) dataObject["channellabel"];//渠道Label
        HttpLogMgr.SendLog(5,"sdk登录成功!",0,string.Empty,uid);
        // The token is passed as the session argument. channeluid is read but not forwarded.
        PlatformUtil.OnLogin(uid,channelid,session,productid,channellabel,username,customparams);
        
        
    }

    /// <summary>
    /// 登录失败
    /// </summary>
    private void OnLoginFailed(string msg)
    {
        // Failure is only logged; no other state changes.
        HttpLogMgr.SendLog(4,"sdk登录失败!");
    }

    private void OnNo3rdExiterProvide(string msg)
    {
        // Quits through QuitGameUtil, passing true.
        QuitGameUtil.QuitGame(true);
    }

    /// <summary>
    /// 游戏退出
    /// </summary>
    /// <param name="msg"></param>
    private void OnQuitGame(string msg)
    {
        PlatformUtil.OnQuitGame();
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnPaySuccess(string msg)
    {
        //腾讯支付
        if (PlatformUtil.IsTencentPlatform())
        {
            // Handled only on the Tencent platform. On any other platform a pay-success message
            // does nothing here.
            JsonData dataObject = LitJson.JsonMapper.ToObject(msg);


            // productid must be a JSON number, while the other fields are read as strings.
            int productId = (int)dataObject["productid"];
            var openId = (string)dataObject["openid"];
            var openKey = (string)dataObject["openkey"];
            var payToken = (string)dataObject["paytoken"];
            var amount = (string) dataObject["amount"];
            var zoneId = (string)dataObject["zoneid"];
            var pfKey = (string)dataObject["pfkey"];
            var pf = (string) dataObject["pf"];
            // The type field must be a TencentPayType name such as "WeChat" (1) or a numeric
            // string. Any other value makes Enum.Parse throw before the recharge request is sent.
            int payType = (int)Enum.Parse(typeof(TencentPayType), (string)dataObject["type"]);
            RechargeMgr mgr = GameManager.Instance.RechargeMgr;
            mgr.ReqRechargeTencentSuccess(openId, openKey, payToken, productId, amount, zoneId, pf, pfKey, payType);

        }




    }


    /// <summary>
    /// Values are QQ 0, WeChat 1 and Default 2.
    /// </summary>
    public enum TencentPayType
    {
        QQ = 0,
        WeChat ,
        Default,
    }

    /// <summary>
    /// 支付失败
    /// </summary>
    private void OnPayFailed()
    {
    }

    private void OnPayType(string type)
    {
        if (Global.DEBUG)
        {
            Debug.LogWarning("SDKPayType: " + type);
        }
        // An unrecognized string leaves the current _payType unchanged.
        if (type == "0")
        {
            _payType = PayType.ApplePay;
        }
        else if(type =="1")
        {
            _payType = PayType.GooglePay;
        }
        else if(type =="2")
        {
           _payType = PayType.SDKInPay;
        }
            
        
    }
    #endregion

    #region ISDKConnectorInterface
    /// <summary>
    /// 显示用户中心
    /// </summary>
    public void ShowUserCenter()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("ShowCenter");
            }
        }
    }

    public string GetChannelLabel()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // Returns the Java string as is. Init stores it in _channelLabel.
                return sdkObj.Call<string>("GetChannelLabel");
            }
        }
    }

    /// <summary>
    /// 能否支付
    /// </summary>
    /// <returns></returns>
    public bool CanPurchase()
    {
        // Always reports that purchasing is possible.
        return true;
    }

    /// <summary>
    /// 通知充值已经关闭
    /// </summary>
    public void RechargeClosedNotice(string reason)
    {
        if (string.IsNullOrEmpty(reason))
        {
            // A null or empty reason falls back to language string 46.
            reason = LanUtil.GetLanStr(46);
        }
        Singleton<AlertMgr>.Instance.OpenYesPanel(reason, null);
    }
    /// <summary>
    /// 通知登录已经关闭
    /// </summary>
    public void LoginClosedNotice(string reason)
    {
        if (string.IsNullOrEmpty(reason))
        {
            // A null or empty reason falls back to language string 47.
            reason = LanUtil.GetLanStr(47);
        }
        Singleton<AlertMgr>.Instance.OpenYesPanel(reason, null);
    }

    public void ShimingResult(string result)
    { }

    public int GetPlatform()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // The platform code comes straight from Java as an int.
                return sdkObj.Call<int>("GetPlatform");
            }
        }
    }

    public string GetNickName()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                return sdkObj.Call<string>("GetNickName");
            }
        }
    }

    //搜狗语音 开始监听
    public void StartListener()
    {
        // Uses a separate Java singleton, SogoVoice, rather than SDKManager.
        using (var soGoVoice = new AndroidJavaClass("com.sdk.sogoVoice.SogoVoice"))
        {
            using (var mInstanceObj = soGoVoice.CallStatic<AndroidJavaObject>("getInstance"))
            {
                mInstanceObj.Call("StartListen");
            }
        }
    }
    //搜狗语音 结束监听
    public void EndListener()
    {
        using (var soGoVoice = new AndroidJavaClass("com.sdk.sogoVoice.SogoVoice"))
        {
            using (var mInstanceObj = soGoVoice.CallStatic<AndroidJavaObject>("getInstance"))
            {
                mInstanceObj.Call("EndListen");
            }
        }
    }
    //搜狗语音 结果回调
    public void VoiceSpeechResult(string json)
    {
        // Forwarded unchanged. SogouVoiceManager checks its own state before acting.
        Singleton<SogouVoiceManager>.Instance.OnVoiceResult(json);
    }
    //搜狗语音 监听音量变化回调
    public void VoiceListenVolumChange(string value)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceVolumChange(value);
    }
    //搜狗语音 语音错误回调
    public void VoiceSpeechError(string error)
    {
        Singleton<SogouVoiceManager>.Instance.OnVoiceError(error);
    }

    /// <summary>
    /// 4399进行实名认证 
    /// </summary>
    public void ShimingCheck4399()
    {
        // Calls a different Java class, FourThreeSDK, from the other bridge methods.
        using (var sdkClass = new AndroidJavaClass("com.u8.sdk.FourThreeSDK"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                sdkObj.Call("shimingCheck");
            }
        }
    }

    public string getIsNeedAndroid()
    {
        using (var sdkClass = new AndroidJavaClass("com.lorviro.meltalia.manager.SDKManager"))
        {
            using (var sdkObj = sdkClass.CallStatic<AndroidJavaObject>("getInstance"))
            {
                // The Java method is named IsNeedAdapt, and its string result is returned as is.
                return sdkObj.Call<string>("IsNeedAdapt");
            }
        }
    }
    
    #endregion 内部接口

    #region 枚举扩展
    /// <summary>
    /// 角色上报类型
    /// </summary>
    public enum RoleInfoType
    {
        /// <summary>
        /// Powers of two (1, 2, 4, 8). SendRoleInfo sends the number as a string in the type field.
        /// </summary>
        None = 0,
        Login = 1,
        CreatePlayer = 1 << 1,
        LevelUp = 1 << 2,
        QuitGame = 1 << 3
    }
    /// <summary>
    /// 统计事件类型
    /// </summary>
    public enum StatisticsEventType
    {
        /// <summary>
        /// Sent to Java as its int value through SendStatisticsEvent.
        /// </summary>
        None = 0,
        PaySuccess = 1,
        GameLoaded = 2,
        LoginSuccess = 3,
    }

    #endregion
}
