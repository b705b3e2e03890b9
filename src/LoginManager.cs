using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// 游戏的登陆管理类,包括以下功能:
/// 1.获取服务器列表(http方式);获取下载的服务器列表;
/// 2.选择服务器;获取选择的服务器;
/// 3.与游戏服务器连接;获取与游戏服务器连接状态;（由NetWork处理）
/// 4.游戏登陆;获取游戏登陆状态;游戏登陆的结果提示
/// 5.游戏公告
/// </summary>
public class LoginManager : Singleton<LoginManager> {
    public string lastServerCacheURL;
    public string editorGameServerUrl;
    public string gameServerURL;
    public string announcementURL;

    public string androidGameServerURL;
    public string androidAnnouncementURL;

    public string tencentGameServerURL;
    public string tencentAnnouncementURL;

    public string iosGameServerURL;
    public string iosAnnouncementURL;

    public string loginServerURL;

    public string catchExceptionURL;

    private bool _isOnlyShowSpecialGroup = false;

    public string GameVersion {
        get {
            if (_debugMode != null && !string.IsNullOrEmpty(_debugMode.gameVersion)) {
                return _debugMode.gameVersion;
            } else {
                return Singleton<GameManager>.Instance.GameVersion;
            }
        }
    }

    public string GameServerURL {
        get {
            if (_debugMode != null && !string.IsNullOrEmpty(_debugMode.serverlistUrl)) {
                return _debugMode.serverlistUrl;
            }
            string url = gameServerURL;

#if  UNITY_EDITOR
            url = gameServerURL;
#else
            if (PlatformUtil.IsTencentPlatform())
            {
                url = tencentGameServerURL;
            }
            else
            {
                url = androidGameServerURL;
            }
#endif
            return url;
        }
    }

    public string AnnouncementURL {
        get {
            string url = announcementURL;
#if UNITY_EDITOR
            url = announcementURL;
#else
            if (PlatformUtil.IsTencentPlatform())
            {
                url = tencentAnnouncementURL;
            }
            else
            {
                url = androidAnnouncementURL;
            }
#endif
            return url;
        }
    }
    public event Callback OnServerListChangeEvent;
    public event Callback OnCurrentServerChangeEvent;
    public event Callback<LoginState> OnLoginStateChangedEvent;
    public event Callback<LoginResult> OnLoginResultEvent;
    public event Callback<CreatePlayerResult> OnFinishCreatePlayerEvent;
    public event Callback<bool, bool, bool> OnNetDropedEvent;
    public event Callback<bool> OnFinishReconnectEvent;
    public event Callback OnLoginAnnouncementEvent;
    public event Callback<bool> OnPlatformLoginCheckEvent;

    public LoginState State {
        get {
            return _state;
        }
        private set {
            if (_state == value) {
                return;
            }

            _preState = _state;
            _state = value;
            if (_state > _lastState) {
                _lastState = _state;
            }

            if (Global.LOG) {
                Debug.Log(string.Format("Cur state {0}, Pre state {1}.", _state, _preState));
            }

            if (OnLoginStateChangedEvent != null) {
                OnLoginStateChangedEvent(_state);
            }

            if (_state == LoginState.GameStart && !_isRapidLogin) {
                _lastServer = _currentServer;
                SaveServerPlayerInfo();
            }
        }
    }

    public LoginState PreState {
        get {
            return _preState;
        }
    }

    public string GangLeaderAccountName {
        get { return _gangLeaderAccountName; }
    }

    public bool HasPlayer {
        get {
            return _isHasPlayer;
        }
    }

    public long AccountId {
        get {
            return _accountId;
        }
    }

    public string Channel {
        get {
            return _channel;
        }
    }

    public string PlatformId {
        get {
            return _platformId;
        }
    }

    public long RoleCreateTime {
        get { return _roleCreateTime; }
    }


    public bool IsCreatePlayerSuccess {
        get {
            return _isCreatePlayerSuccess;
        }
    }

    private bool IsAutoReconnect {
        get {
            return IsAutoReconnectEnabled && _reconnectCount <= MAX_RECONNECT_COUNT;
        }
    }

    private bool IsAutoReconnectEnabled {
        get {
            return !_isAutoReconnectDisabled && (_lastState > LoginState.Connected || _isLoginReconnect);
        }
    }

    public bool IsReconnectAutoLogin {
        get {
            return _isReconnectAutoLogin;
        }
    }

    public bool IsReconnecting {
        get {
            return _reconnectCount > 0;
        }
    }

    public bool IsRapidLogin {
        get {
            return _isRapidLogin;
        }
    }

    public bool IsReconnectLogin {
        get {
            return _isReconnectLogin;
        }
    }

    public bool IsAutoStartGame {
        get {
            return _isAutoStartGame;
        }
    }

    public List<ServerGroupInfo> ServerList {
        get {
            return _groupServerList;
        }
    }

    public bool IsOnlyShowSpecialGroup {
        get {
            return _isOnlyShowSpecialGroup;
        }
    }

    public ServerInfo CurServer {
        get {
            return _currentServer;
        }
    }

    public ServerInfo LastServer {
        get {
            return _lastServer;
        }
    }

    public LoginResult LoginResult { get { return _loginResult; } }

    public AccountServerInfo LastAccountInfo {
        get { return _lastAccountServerInfo; }
    }

    public string Announcement {
        get {
            return _announcement;
        }
    }


    protected override void Awake() {
        base.Awake();
        var debugMode = JsonUtility.Load<DebugMode>("Cache/DebugMode");
        if (debugMode != null) {
            _debugMode = debugMode;
        }
        GetDeviceInfo();
        SubscribeEvent();
        GetAnnouncement();
        LoadAccount();
        GetServerList();
        LastLoginOutReson = string.Empty;
    }

    protected override void OnDestroy() {
        UnsubscribeEvent();
        base.OnDestroy();
    }

    private void SubscribeEvent() {
        UnityNetWork netWork = Singleton<UnityNetWork>.Instance;
        netWork.OnConnectedEvent += OnConnectedGameServer;
        netWork.OnNetDropedEvent += OnNetDroped;
        netWork.Protocol.OnResLoginResultMessage += ResLoginResult;
        netWork.Protocol.OnResAuditStateMessage += ResAuditState;
        netWork.Protocol.OnResServerInfoMessage += this.ResServerInfoMessage;
        netWork.Protocol.OnResCreatePlayerResultMessage += ResCreatePlayer;
        netWork.Protocol.OnResGameStartMessage += ResGameStart;
        netWork.Protocol.OnResGuestLoginMessage += ResGuestLogin;
        netWork.Protocol.OnResCloseGameServerMessage += ResCloseGameServerMsg;
    }

    private void UnsubscribeEvent() {
        UnityNetWork netWork = Singleton<UnityNetWork>.Instance;
        if (netWork != null) {
            netWork.OnConnectedEvent -= OnConnectedGameServer;
            netWork.OnNetDropedEvent -= OnNetDroped;

            if (netWork.Protocol != null) {
                netWork.Protocol.OnResLoginResultMessage -= ResLoginResult;
                netWork.Protocol.OnResAuditStateMessage -= ResAuditState;
                netWork.Protocol.OnResServerInfoMessage -= this.ResServerInfoMessage;
                netWork.Protocol.OnResCreatePlayerResultMessage -= ResCreatePlayer;
                netWork.Protocol.OnResGameStartMessage -= ResGameStart;
                netWork.Protocol.OnResGuestLoginMessage -= ResGuestLogin;
                netWork.Protocol.OnResCloseGameServerMessage -= ResCloseGameServerMsg;
            }
        }
    }

    private void ResAuditState(Message msg) {
        ResAuditStateMessage auditStateMsg = msg as ResAuditStateMessage;
        Global.IsInAudit = auditStateMsg.State == 0;

        string pf = PlatformUtil.GetChannelLabel();

        bool isAsyncLoad = auditStateMsg.GetPfList().Contains(pf);
        Global.OPEN_ASYNC_LOAD = isAsyncLoad;
        bool isCheckSexy = auditStateMsg.GetCheckSexyChanel().Contains(pf);
        Global.isCheckSexy = isCheckSexy;
        Debug.Log(string.Format("--------auditStateMsg.State:{0}----- isOpenAsyncLoad:{1} isCheckSexy:{2} pf:{3}", auditStateMsg.State, isAsyncLoad, isCheckSexy, pf));
    }

    #region 服务器列表(http方式)

    public void GetServerList() {
        string localTime = ((int) Time.realtimeSinceStartup + UnityEngine.Random.Range(0, 10000)).ToString();
        _isDownloadingServerList = true;
        string url = GameServerURL + "ServerList" + ".txt" + "?" + localTime;
        if (Global.DEBUG) {
            Debug.LogFormat("downLoadServerUrl : {0}", url);
        }
        HttpSynRequestMgr.Instance.StartHttpRequest(url, OnServerListResult, string.Empty);
    }

    private void OnServerListResult(bool isSuccess, string content) {
        if (isSuccess) {
            ResourceManager.SaveTextFile("Cache/ServerListCache", content, ".txt");
        }

        string str = ResourceManager.LoadTextFile("Cache/ServerListCache", ".txt");
        if (!string.IsNullOrEmpty(str)) {
            ServerListInfo serverListInfo = JsonMapper.ToObject<ServerListInfo>(str);

            _groupServerList.Clear();

            if (AppConst.ServerGameVersionCache == null) {
                _isOnlyShowSpecialGroup = global::GameVersion.Compare(serverListInfo.version, GameVersion) <= 0;
            } else {
                _isOnlyShowSpecialGroup = AppConst.ServerGameVersionCache.IsTest ==
                                          (int) VersionState.VersionStateTest;
            }

            List<ServerGroupInfo> serverGroupList = serverListInfo.serverGroupList;
            if (!_isOnlyShowSpecialGroup) {
                for (int i = 0; i < serverGroupList.Count; ++i) {
                    ServerGroupInfo tmp = serverGroupList[i];
                    if (tmp.type != (int) ServerGroupType.SpecialVersion) {
                        _groupServerList.Add(tmp);
                    }
                }
            } else {
                for (int i = 0; i < serverGroupList.Count; ++i) {
                    ServerGroupInfo tmp = serverGroupList[i];
                    if (tmp.type == (int) ServerGroupType.SpecialVersion) {
                        _groupServerList.Add(tmp);
                    }
                }
            }

            _allServerInfoList.Clear();
            if (_groupServerList.Count > 0) {
                for (int i = 0; i < _groupServerList.Count; i++) {
                    _allServerInfoList.AddRange(_groupServerList[i].serverList);
                }
            }

            InitCurrentServer();
        }

        _isDownloadingServerList = false;

        if (OnServerListChangeEvent != null) {
            OnServerListChangeEvent();
        }
    }


    private IEnumerator DownloadServerListImpl() {
        float startTime = Time.realtimeSinceStartup;
        if (Global.DEBUG) {
            Debug.LogFormat("Start download server list from: {0}, cur time: {1}.", GameServerURL,
                Time.realtimeSinceStartup);
        }

        _isDownloadingServerList = true;
        ResourceDownloadManager resoureDownloadMgr = Singleton<ResourceDownloadManager>.Instance;
        string serverListFile = @"ServerList.txt";
        string randomStr = ((int) Time.realtimeSinceStartup + UnityEngine.Random.Range(0, 10000)).ToString();
        resoureDownloadMgr.StartDownload(serverListFile, 0, GameServerURL, randomStr);
        while (!resoureDownloadMgr.IsFinishDownload(serverListFile)) {
            yield return null;
        }

        if (!resoureDownloadMgr.IsDownloadSuccess(serverListFile)) {
            if (Global.DEBUG) {
                Debug.LogWarning("Failed to download ServerList file!");
            }
        } else {
            StringBuilder builder = Global.defaultStringBuilder;
            builder.Clear();
            string downLoadPath =
                builder.Append(ResourceManager.PersistentDataPath).Append("ServerList").Append(".txt").ToString();
            builder.Clear();
            string cachPath =
                builder.Append(ResourceManager.PersistentDataPath).Append("Cache/ServerListCache").Append(".txt")
                    .ToString();
            ResourceManager.CopyFile(downLoadPath, cachPath);
            ResourceManager.DeleteFile(downLoadPath, true);
        }

        string serverList = ResourceManager.LoadTextFile("Cache/ServerListCache", ".txt");
        if (!string.IsNullOrEmpty(serverList)) {
            ServerListInfo serverListInfo = JsonMapper.ToObject<ServerListInfo>(serverList);

            _groupServerList.Clear();

            if (AppConst.ServerGameVersionCache == null) {
                _isOnlyShowSpecialGroup = global::GameVersion.Compare(serverListInfo.version, GameVersion) <= 0;
            } else {
                _isOnlyShowSpecialGroup = AppConst.ServerGameVersionCache.IsTest ==
                                          (int) VersionState.VersionStateTest;
            }

            List<ServerGroupInfo> serverGroupList = serverListInfo.serverGroupList;
            if (!_isOnlyShowSpecialGroup) {
                for (int i = 0; i < serverGroupList.Count; ++i) {
                    ServerGroupInfo tmp = serverGroupList[i];
                    if (tmp.type != (int) ServerGroupType.SpecialVersion) {
                        _groupServerList.Add(tmp);
                    }
                }
            } else {
                for (int i = 0; i < serverGroupList.Count; ++i) {
                    ServerGroupInfo tmp = serverGroupList[i];
                    if (tmp.type == (int) ServerGroupType.SpecialVersion) {
                        _groupServerList.Add(tmp);
                    }
                }
            }

            _allServerInfoList.Clear();
            if (_groupServerList.Count > 0) {
                for (int i = 0; i < _groupServerList.Count; i++) {
                    _allServerInfoList.AddRange(_groupServerList[i].serverList);
                }
            }

            InitCurrentServer();
        }

        _isDownloadingServerList = false;
        if (Global.DEBUG) {
            Debug.LogFormat("Finish download server list, cur time: {0}, elapsed: {1}", Time.realtimeSinceStartup,
                Time.realtimeSinceStartup - startTime);
        }

        if (OnServerListChangeEvent != null) {
            OnServerListChangeEvent();
        }
    }

    public bool SelectServerByName(string serverName) {
        for (int i = 0; i < _allServerInfoList.Count; ++i) {
            ServerInfo curServer = _allServerInfoList[i];
            if (curServer.name == serverName) {
                _currentServer = curServer;
                if (OnCurrentServerChangeEvent != null) {
                    OnCurrentServerChangeEvent();
                }

                return true;
            }
        }

        if (Global.DEBUG) {
            Debug.LogWarningFormat("Failed to select server by name: {0}", serverName);
        }
        return false;
    }

    public bool SelectServerByIdName(int serverId, string name) {
        for (int i = 0; i < _allServerInfoList.Count; ++i) {
            ServerInfo curServer = _allServerInfoList[i];
            if (curServer.id == serverId && curServer.name.Equals(name)) {
                _currentServer = curServer;
                if (OnCurrentServerChangeEvent != null) {
                    OnCurrentServerChangeEvent();
                }

                return true;
            }
        }

        if (Global.DEBUG) {
            Debug.LogWarningFormat("Failed to select server by id: {0}", serverId);
        }

        return false;
    }

    public ServerGroupInfo GetServerGroup(int groupId) {
        for (int i = 0; i < _groupServerList.Count; ++i) {
            ServerGroupInfo group = _groupServerList[i];
            if (group.id == groupId) {
                return group;
            }
        }

        return null;
    }

    public ServerGroupInfo GetSpecficServerGroup(ServerGroupType type) {
        int serverType = (int) type;
        for (int i = 0; i < _groupServerList.Count; ++i) {
            ServerGroupInfo group = _groupServerList[i];
            if (group.type == serverType) {
                return group;
            }
        }

        return null;
    }


    public List<ServerGroupInfo> GetNormalServerList() {
        List<ServerGroupInfo> normalGroup = new List<ServerGroupInfo>();
        for (int i = 0; i < _groupServerList.Count; i++) {
            ServerGroupInfo group = _groupServerList[i];
            if (group.type != (int) ServerGroupType.Recommend) {
                normalGroup.Add(group);
            }
        }

        return normalGroup;
    }

    public ServerInfo GetServerInfo(int serverId, string name) {
        for (int i = 0; i < _allServerInfoList.Count; ++i) {
            ServerInfo curServer = _allServerInfoList[i];
            if (curServer.id == serverId && curServer.name.Equals(name)) {
                return curServer;
            }
        }

        return null;
    }

    public bool IsDownloadingServerList {
        get {
            return _isDownloadingServerList;
        }
    }

    public long ServerStartTime {
        get { return _serverStartTime; }
    }


    #endregion

    #region 游戏公告

    private void GetAnnouncement() {
        _announcement = string.Empty;

        StartCoroutine(DownloadAnnouncement());
    }

    private IEnumerator DownloadAnnouncement() {
        ResourceDownloadManager resourceDownloadMgr = Singleton<ResourceDownloadManager>.Instance;
        string announcementFile = @"announcement.txt";
        resourceDownloadMgr.StartDownload(announcementFile, 0, AnnouncementURL, string.Empty);
        while (!resourceDownloadMgr.IsFinishDownload(announcementFile)) {
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);
        if (resourceDownloadMgr.IsDownloadSuccess(announcementFile)) {
            _announcement = ResourceManager.LoadTextFile("announcement", ".txt");
            if (!string.IsNullOrEmpty(_announcement) && OnLoginAnnouncementEvent != null) {
                OnLoginAnnouncementEvent();
            }
        }
    }

    #endregion

    #region 网络连接

    public void Reconnect() {
        _reconnectCount = 0;
        _lastReconnectTime = 0;
        OnNetDroped(Singleton<UnityNetWork>.Instance.FailedToSendMessageCount > 0);
    }

    /// <summary>
    /// 如果连接存在, 强制中断之前的连接, 创建新的网络连接
    /// </summary>
    public void ForceConnect() {
        if (State != LoginState.Disconnect) {
            Disconnect();
        }
        ConnectGameServer();
    }

    public void ConnectGameServer() {
        if (_currentServer == null) {
            if (Global.DEBUG) {
                Debug.LogWarning("No game server selected!");
            }
            return;
        }
        Connect();
    }

    private void Connect() {
        UnityNetWork netWork = Singleton<UnityNetWork>.Instance;
        if (netWork.CurNetState == NetState.Connecting || netWork.CurNetState == NetState.Connected) {
            if (Global.DEBUG) {
                Debug.LogWarning("Is already connected!");
            }
            return;
        }

        if (_reconnectCount == 0) {
            _isReconnectAutoLogin = false;
            netWork.ClearFailedToSendMessage();
        }

        if (netWork.CurNetState == NetState.Droped) {
            Disconnect();
        }

        netWork.IPAddress = _currentServer.ip;
        netWork.Port = _currentServer.port;
        netWork.StartNetWork();
        if (Global.LOG) {
            Debug.Log("@@@Start connect game server at: " + Time.realtimeSinceStartup);
        }
        State = LoginState.Connecting;
    }

    private void OnNetDroped(bool hasFailedToSendMessage) {
        Disconnect();

        if (!IsAutoReconnectEnabled) {
            if (Global.LOG) {
                Debug.Log(string.Format("Ignore network drop!"));
            }
            return;
        }

        if (_isHandlingNetDrop) {
            return;
        }

        _isHandlingNetDrop = true;

        bool isAutoReconnect = IsAutoReconnect;
        if (isAutoReconnect) {
            if (LoginResult != LoginResult.BannedIp && LoginResult != LoginResult.BannedAccount) {
                if (_reconnectCallBack != null) {
                    Singleton<TimerEventMgr>.Instance.Cancel(_reconnectCallBack);
                    _reconnectCallBack = null;
                }

                float waitTime = Mathf.Max(RECONNECT_RETRY_DELAY - (Time.unscaledTime - _lastReconnectTime), 0);
                ++_reconnectCount;
                _reconnectCallBack = Singleton<TimerEventMgr>.Instance.Add(waitTime, ReconnectImpl, TimeType.Unscaled);
            } else {
                isAutoReconnect = false;
            }
        } else {
            _reconnectCount = 0;
        }

        if (Global.LOG) {
            Debug.Log(string.Format("Net droped! Auto reconnect: {0}, Has message: {1}, Time: {2}", isAutoReconnect, hasFailedToSendMessage, Time.realtimeSinceStartup));
        }

        if (OnNetDropedEvent != null) {
            OnNetDropedEvent(hasFailedToSendMessage, isAutoReconnect, _isLoginReconnect);
        }

        _isHandlingNetDrop = false;
    }

    public string LastLoginOutReson { get; private set; }
    public void OnLogout(string reason = "") {
        if (Global.LOG) {
            Debug.LogFormat("game end logout {0}", reason);
        }
        LastLoginOutReson = reason;
        State = LoginState.Logout;
        _lastState = LoginState.Disconnect;
        Disconnect();
        State = LoginState.None;
    }

    private void ReconnectImpl() {
        _reconnectCallBack = null;
        if (!_isReconnectAutoLogin && _reconnectCount == 1 && _lastState >= LoginState.Logining) {
            if (_lastState == LoginState.GameStart) {
                _inGameReceivedMessageCount = Singleton<UnityNetWork>.Instance.ReceivedMessageCount - _loginReceivedMessageCount;
                _isAllowRapidLogin = true;
                if (Global.LOG) {
                    Debug.Log(string.Format("Try Rapid login: {0} - {1} = {2}.", Singleton<UnityNetWork>.Instance.ReceivedMessageCount, _loginReceivedMessageCount, _inGameReceivedMessageCount));
                }
            } else {
                _isAllowRapidLogin = false;
            }
            _isReconnectAutoLogin = true;
            _isAutoStartGame = Singleton<LevelManager>.Instance.IsLoginLevel;
        }

        if (Global.LOG) {
            Debug.Log(string.Format("@@@Start reconnect: last state: {0}, is auto login: {1}, reconnect count {2}, Time: {3}", _lastState, _isReconnectAutoLogin, _reconnectCount, Time.realtimeSinceStartup));
        }
        _lastReconnectTime = Time.unscaledTime;
        Connect();
    }

    private void Disconnect() {
        if (Global.LOG) {
            Debug.Log("@@@Disconnect game server at: " + Time.realtimeSinceStartup);
        }
        State = LoginState.Disconnect;
        Singleton<UnityNetWork>.Instance.StopNetWork();
    }

    private void OnConnectedGameServer() {
        if (Global.LOG) {
            Debug.Log("@@@Finish Connect game server, Time: " + Time.realtimeSinceStartup);
        }
        if (IsReconnecting) {
            if (_isReconnectAutoLogin) {
                State = LoginState.Connected;
                ReGameStart();
                return;
            } else {
                FinishReconnect(true);
            }
        }
        State = LoginState.Connected;
    }

    private void FinishReconnect(bool isSuccess) {
        if (Global.LOG) {
            Debug.Log(string.Format("@@@Finish reconnect, cur login state: {0}, Time: {1}", State, Time.realtimeSinceStartup));
        }
        _isReconnectAutoLogin = false;
        _reconnectCount = 0;
        Singleton<UnityNetWork>.Instance.ResendFailedToSendMessage();

        if (OnFinishReconnectEvent != null) {
            OnFinishReconnectEvent(isSuccess);
        }
    }

    #endregion

    #region 登陆验证

    public void PlatformLogin(string param) {
        if (PlatformUtil.platform != PlatformUtil.Platform.Default) {
            State = LoginState.PlatformLogining;
            if (Global.LOG) {
                Debug.Log("PlatformLogining: " + param);
            }
            PlatformUtil.Login(param);
        }
    }

    public void OnLogin(string userId, string channel, string token, string productCode, string channelLabel,
        string userName, string customParams) {
        _accountName = userId;
        _password = string.Empty;

        _loginResult = LoginResult.PlatformLoginFailed;

        _isHasPlayer = false;
        _isCreatePlayerSuccess = false;
        _isRapidLogin = false;

        switch (PlatformUtil.platform) {
            case PlatformUtil.Platform.LengJing:
            case PlatformUtil.Platform.SDK: {
                    _channel = channel;
                    _channelLabel = channelLabel;
                    _productCode = productCode;
                    _userName = userName;
                    _customParams = customParams;

                    StringBuilder paramStr = new StringBuilder();
                    paramStr.Clear();
                    paramStr.AppendFormat("gameAlias={0}", "lhsl");
                    paramStr.AppendFormat("&platformAlias={0}", channelLabel);
                    paramStr.AppendFormat("&userId={0}", _isAllowRapidLogin ? AccountId.ToString() : userId);
                    paramStr.AppendFormat("&token={0}", token);
                    paramStr.AppendFormat("&channel={0}", channel);
                    paramStr.AppendFormat("&productCode={0}", productCode);
                    paramStr.AppendFormat("&parameter1={0}", customParams);

                    if (Global.DEBUG) {
                        Debug.LogFormat("Platform OnLogin: url ->{0}<-", loginServerURL);
                    }

                    State = LoginState.PlatformSDKLoginSuccess;
                    if (OnPlatformLoginCheckEvent != null) {
                        OnPlatformLoginCheckEvent(true);
                    }
                    HttpSynRequestMgr.Instance.StartHttpRequest(loginServerURL, OnHttpLoginResult,
                        paramStr.ToString());
                }
                break;
            default: {
                    State = LoginState.None;
                    if (Global.DEBUG) {
                        Debug.LogWarning("undefined platform: " + PlatformUtil.platform);
                    }
                    return;
                }
        }

        if (Global.LOG) {
            Debug.Log(string.Format("@@@Start login, auto start game: {0}, allow rapid login: {1}, received message count: {2}, Time: {3}", _isAutoStartGame, _isAllowRapidLogin, _inGameReceivedMessageCount, Time.realtimeSinceStartup));
        }
    }

    private void OnHttpLoginResult(bool isSuccess, string responseContent) {
        if (OnPlatformLoginCheckEvent != null) {
            OnPlatformLoginCheckEvent(false);
        }
        if (!isSuccess) {
            HttpLogMgr.SendLog(7, "验证失败!");
            if (Global.DEBUG) {
                Debug.LogWarning("platform login check result :" + isSuccess);
            }
            if (OnLoginResultEvent != null) {
                OnLoginResultEvent(LoginResult.PlatformLoginFailed);
            }
            return;
        }
        HttpLogMgr.SendLog(7, "验证成功!");

        JsonData data = JsonMapper.ToObject(responseContent);
        int code = (int) data["code"];
        if (Global.LOG) {
            Debug.Log("PlatformLoingCheck: " + code);
        }
        if (code != 0) {
            string msg = (string) data["msg"];
            if (Global.DEBUG) {
                Debug.LogWarning("platform login failed: " + msg);
            }
        } else {
            _userId = (string) data["data"]["uid"];
            _loginSign = (string) data["data"]["loginSign"];
            _time = (long) data["data"]["time"];
        }

        _loginResult = code != 0 ? LoginResult.PlatformLoginFailed : LoginResult.PlatformLoginSuccess;
        if (_loginResult == LoginResult.PlatformLoginSuccess) {
            State = LoginState.PlatformLoginSuccess;
            if (!CheckLocalLastServerPlayerInfoIsValid(_userId, _channel)) {
                _lastAccountServerInfo.userId = _userId;
                _lastAccountServerInfo.channel = _channel;
                _lastAccountServerInfo.lastServerList.Clear();

                DownloadLastServer();
            } else {
                InitCurrentServer();
            }
        }
        HttpLogMgr.SendLog(7, "下载角色列表初始化服务器结束!");
        if (OnLoginResultEvent != null) {
            OnLoginResultEvent(_loginResult);
        }
    }

    public void NormalLogin(string account, string password) {
        _accountName = account;
        _password = password;

        NormalGameStart();
    }

    #endregion

    #region 游戏开始

    private void ReGameStart() {
        if (PlatformUtil.platform == PlatformUtil.Platform.Default) {
            SendNormGameStart();
        } else {
            SendPlatformGameStart();
        }
    }

    public void PlatformGameStart() {
        if (PlatformUtil.platform == PlatformUtil.Platform.Default) {
            return;
        }
        _isAllowRapidLogin = false;
        _isAutoReconnectDisabled = false;
        if (_state < LoginState.Connected) {
            if (Global.DEBUG) {
                Debug.LogWarning(string.Format("Login state {0} is mismatch, reconnect first!", _state));
            }
            StartCoroutine(GameStartCoroutine());
            return;
        }

        _isAutoStartGame = true;
        SendPlatformGameStart();
    }

    private void SendPlatformGameStart() {
        GlobalSetting setting = Singleton<ConfigManager>.Instance.GlobalSetting.GetConfigById(1);

        ReqPlatFormLoginMessage reqLoginMessage = new ReqPlatFormLoginMessage();
        reqLoginMessage.ServerId = _currentServer.id;
        reqLoginMessage.UserId = _isAllowRapidLogin ? AccountId.ToString() : _userId;
        reqLoginMessage.Channel = _channel;
        reqLoginMessage.Token = _loginSign;
        reqLoginMessage.ProductCode = _productCode;
        reqLoginMessage.GameVersion = setting.GameVersion;
        reqLoginMessage.MsgCount = _isAllowRapidLogin ? _inGameReceivedMessageCount : -1;
        reqLoginMessage.ChannelLable = _channelLabel;
        reqLoginMessage.Pf = _userName;
        reqLoginMessage.PfKey = _productCode;
        reqLoginMessage.PayToken = _customParams;
        reqLoginMessage.Time = _time;
        if (!_cachedAccountsList.Contains(_userId)) {
            reqLoginMessage.PhoneInfo = _deviceInfo;
        }

        HttpLogMgr.SendLog(12, "登录游戏服务器!", reqLoginMessage.ServerId, AccountId.ToString(), _userId);
        if (Global.LOG) {
            Debug.Log("req platform login game server");
        }
        Singleton<UnityNetWork>.Instance.SendMessage(reqLoginMessage);

        State = LoginState.Logining;
    }



    private IEnumerator GameStartCoroutine() {
        _isLoginReconnect = true;
        Reconnect();
        while (IsReconnecting) {
            yield return null;
        }
        _isLoginReconnect = false;
        if (State != LoginState.Connected) {
            yield break;
        }

        ReGameStart();
    }

    public void NormalGameStart() {
        if (PlatformUtil.platform != PlatformUtil.Platform.Default) {
            return;
        }
        _isAllowRapidLogin = false;
        _isAutoReconnectDisabled = false;
        if (_state < LoginState.Connected) {
            if (Global.DEBUG) {
                Debug.LogWarning(string.Format("Login state {0} is mismatch, reconnect first!", _state));
            }
            StartCoroutine(GameStartCoroutine());
            return;
        }

        _isAutoStartGame = true;
        SendNormGameStart();
    }

    private void SendNormGameStart() {
        GlobalSetting setting = Singleton<ConfigManager>.Instance.GlobalSetting.GetConfigById(1);

        _loginResult = LoginResult.PlatformLoginFailed;

        _isHasPlayer = false;
        _isCreatePlayerSuccess = false;
        _isRapidLogin = false;

        ReqLoginMessage reqLoginMessage = new ReqLoginMessage();
        reqLoginMessage.ServerId = _currentServer.id;
        reqLoginMessage.Name = _accountName;
        reqLoginMessage.Password = _password;
        reqLoginMessage.GameVersion = setting.GameVersion;
        reqLoginMessage.MsgCount = _isAllowRapidLogin ? _inGameReceivedMessageCount : -1;
        if (!_cachedAccountsList.Contains(_accountName)) {
            reqLoginMessage.PhoneInfo = _deviceInfo;
        }

        Singleton<UnityNetWork>.Instance.SendMessage(reqLoginMessage);

        if (Global.LOG) {
            Debug.Log(string.Format("@@@Start login, auto start game: {0}, allow rapid login: {1}, received message count: {2}, Time: {3}", _isAutoStartGame, _isAllowRapidLogin, _inGameReceivedMessageCount, Time.realtimeSinceStartup));
        }

        State = LoginState.Logining;
    }

    #endregion
    /// <summary>
    /// 切换账号
    /// </summary>
    public void SwtichUserAccount() {
        if (PlatformUtil.platform != PlatformUtil.Platform.Default) {
            if (Global.LOG) {
                Debug.Log("switch account");
            }
            PlatformLogin("SwitchAccount");
            return;
        }
    }
    /// <summary>
    /// 退出登录
    /// </summary>
    /// <param name="reason">退出原因</param>
    public void Logout(string reason) {
        if (PlatformUtil.platform != PlatformUtil.Platform.Default) {
            if (Global.LOG) {
                Debug.Log("game req logout");
            }
            PlatformUtil.Logout(reason);
            return;
        }
        OnLogout();
    }

    #region 账户信息

    private void LoadAccount() {
        string accounts = ResourceManager.LoadTextFile("Cache/AccountsCache", ".txt");
        if (!string.IsNullOrEmpty(accounts)) {
            _cachedAccountsList = JsonMapper.ToObject<List<string>>(accounts);
        } else {
            _cachedAccountsList = new List<string>();
        }

        accounts = ResourceManager.LoadTextFile("Cache/LastAccountCache", ".txt");
        if (string.IsNullOrEmpty(accounts)) {
            _lastAccountServerInfo = new AccountServerInfo();
        } else {
            _lastAccountServerInfo = JsonMapper.ToObject<AccountServerInfo>(accounts);
        }
    }

    private void SaveAccount() {
        if (!_cachedAccountsList.Contains(_accountName)) {
            _cachedAccountsList.Add(_accountName);
        }

        string accounts = JsonMapper.ToJson(_cachedAccountsList);
        ResourceManager.SaveTextFile("Cache/AccountsCache", accounts, ".txt");

        if (PlatformUtil.platform == PlatformUtil.Platform.Default) {
            _lastAccountServerInfo.userId = _accountName;
        } else {
            _lastAccountServerInfo.userId = _userId;
        }

        _lastAccountServerInfo.password = _password;
        accounts = JsonMapper.ToJson(_lastAccountServerInfo);
        ResourceManager.SaveTextFile("Cache/LastAccountCache", accounts, ".txt");
    }

    private void SaveServerPlayerInfo() {
        if (Singleton<GameManager>.Instance != null) {
            MainPlayer mainPlayer = Singleton<GameManager>.Instance.MainPlayer;
            if (mainPlayer != null) {
                _lastAccountServerInfo.UpdateLastPlayerInfo(mainPlayer.PlayerInfo.ServerId, CurServer.name,
                    mainPlayer.PlayerInfo.PlayerId, mainPlayer.PlayerInfo.PlayerName, mainPlayer.PlayerInfo.PlayerLevel);

                Singleton<GameLogCacheManager>.Instance.UpdateLastLoginPlayer(mainPlayer.PlayerInfo.PlayerName, mainPlayer.PlayerInfo.PlayerLevel, mainPlayer.PlayerInfo.ServerId);
                Singleton<GameLogCacheManager>.Instance.UpdateMaxLevelPlayer(mainPlayer.PlayerInfo.PlayerName, mainPlayer.PlayerInfo.PlayerLevel, mainPlayer.PlayerInfo.ServerId);
            }
        }

        string accounts = JsonMapper.ToJson(_lastAccountServerInfo);
        ResourceManager.SaveTextFile("Cache/LastAccountCache", accounts, ".txt");



    }

    private bool CheckLocalLastServerPlayerInfoIsValid(string userId, string channel) {
        if (_lastAccountServerInfo.userId != _userId || _lastAccountServerInfo.channel != _channel) {
            return false;
        }

        List<ServerPlayerShortInfo> lastServerList = _lastAccountServerInfo.lastServerList;
        for (int i = 0; i < lastServerList.Count; i++) {
            if (GetServerInfo(lastServerList[i].serverId, lastServerList[i].serverName) == null) {
                return false;
            }
        }

        return true;
    }

    private void DownloadLastServer() {
        if (string.IsNullOrEmpty(lastServerCacheURL)) {
            return;
        }

        StringBuilder paramStr = new StringBuilder();
        paramStr.Clear();
        paramStr.AppendFormat("gameAlias={0}", "lhsl");
        paramStr.AppendFormat("&channelKey={0}", _channel);
        paramStr.AppendFormat("&account={0}", _userId);
        paramStr.AppendFormat("&deviceId={0}", SystemInfo.deviceUniqueIdentifier);

        if (Global.LOG) {
            Debug.Log("Req Last Server: " + paramStr.ToString());
        }
        HttpSynRequestMgr.Instance.StartHttpRequest(lastServerCacheURL, DownloadLastServerFinish, paramStr.ToString());
    }

    private void DownloadLastServerFinish(bool isSuccess, string content) {
        if (!isSuccess) {
            if (Global.DEBUG) {
                Debug.LogWarning("failed download last server information");
            }
            return;
        }

        if (Global.LOG) {
            Debug.Log("last server player: " + content);
        }
        if (!string.IsNullOrEmpty(content)) {
            JsonData data = JsonMapper.ToObject(content);
            int errorCode = (int)data["code"];
            string msg = (string)data["msg"];
            if (errorCode != 1) {
                if (Global.DEBUG) {
                    Debug.LogWarning("download last server error code: " + errorCode + " msg: " + msg);
                }
                return;
            }

            string lastServerPlayerStr = (string)data["data"];
            List<ServerPlayerShortInfo> lastServerPlayerList =
                JsonMapper.ToObject<List<ServerPlayerShortInfo>>(lastServerPlayerStr);

            _lastAccountServerInfo.lastServerList.Clear();
            for (int i = 0; i < lastServerPlayerList.Count; i++) {
                if (GetServerInfo(lastServerPlayerList[i].serverId, lastServerPlayerList[i].serverName) != null) {
                    _lastAccountServerInfo.lastServerList.Add(lastServerPlayerList[i]);
                }
            }
        } else {
            if (Global.DEBUG) {
                Debug.LogWarning("last server player information empty");
            }
            return;
        }

        InitCurrentServer();
    }

    private void InitCurrentServer() {
        if (_isInitedCurrentServer) {
            return;
        }

        if (_allServerInfoList.Count == 0) {
            return;
        }

        List<ServerPlayerShortInfo> lastServerList = _lastAccountServerInfo.lastServerList;
        if (lastServerList.Count <= 0 ||
            !SelectServerByIdName(lastServerList[0].serverId, lastServerList[0].serverName)) {
            ServerGroupInfo group = GetSpecficServerGroup(
                _isOnlyShowSpecialGroup ? ServerGroupType.SpecialVersion : ServerGroupType.Recommend);
            _currentServer = group.serverList[0];
            if (OnCurrentServerChangeEvent != null) {
                OnCurrentServerChangeEvent();
            }
        }
        if (lastServerList.Count > 0) {
            _lastServer = GetServerInfo(lastServerList[0].serverId, lastServerList[0].serverName);
        }

        _isInitedCurrentServer = true;
    }

    private void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus && State >= LoginState.GameStart) {
            SaveServerPlayerInfo();
        }
    }

    private void OnApplicationQuit() {
        if (State >= LoginState.GameStart) {
            SaveServerPlayerInfo();
        }
    }

    #endregion

    #region 游戏流程消息

    public bool CreatePlayer(string name) {
        HttpLogMgr.SendLog(1, "发送创角!");
        if (_state != LoginState.LoginSuccessNoPlayer && _state != LoginState.CreatingPlayer && Singleton<UnityNetWork>.Instance.CurNetState != NetState.Droped) {
            if (Global.DEBUG) {
                Debug.LogWarningFormat("Login state {0} is mismatch, ignore create player request!", _state);
            }
            Reconnect();
            return false;
        }

        if (_isHasPlayer) {
            if (Global.DEBUG) {
                Debug.LogWarning("Already have player!");
            }
            return false;
        }

        ReqCreatePlayerMessage reqCreatePlayer = new ReqCreatePlayerMessage();
        reqCreatePlayer.Name = name;
        Singleton<UnityNetWork>.Instance.SendMessage(reqCreatePlayer);

        if (Global.DEBUG) {
            Debug.LogFormat("@@@Start create player, Time: {0}", Time.realtimeSinceStartup);
        }

        State = LoginState.CreatingPlayer;
        return true;
    }

    private void GetDeviceInfo() {
        DeviceInfo info = new DeviceInfo();
        info.uniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        info.deviceModel = SystemInfo.deviceModel;
        info.operatingSystem = SystemInfo.operatingSystem;
        info.systemMemorySize = SystemInfo.systemMemorySize;
        _deviceInfo = JsonMapper.ToJson(info);
    }

    private void ResLoginResult(Message msg) {
        ResLoginResultMessage resLoginResultMessage = msg as ResLoginResultMessage;
        _loginResult = (LoginResult) (resLoginResultMessage.IsSuccess + (int) LoginResult.GameServerLoginFailed);
        _isHasPlayer = !(resLoginResultMessage.HavePlayer == 0);
        _isRapidLogin = (resLoginResultMessage.Type == 1);
        _accountId = resLoginResultMessage.AccountId;
        _platformId = resLoginResultMessage.AccountName;
        _roleCreateTime = resLoginResultMessage.CreateTime;
        _gangLeaderAccountName = resLoginResultMessage.GangLeaderAccountName;
        bool isSuccess = _loginResult == LoginResult.GameServerLoginSuccess;
        if (!isSuccess) {
            HttpLogMgr.SendLog(1, "游戏服登录失败!");
            if (IsReconnecting) {
                FinishReconnect(false);
            }
            State = LoginState.Connected;
        } else {
            _isReconnectLogin = (_isReconnectAutoLogin && _lastState == LoginState.GameStart);
            if (IsReconnecting && !_isHasPlayer) {
                FinishReconnect(true);
            }

            SaveAccount();

            State = _isHasPlayer ? LoginState.LoginSuccess : LoginState.LoginSuccessNoPlayer;
        }
        HttpLogMgr.SendLog(1, string.Format("游戏服登录成功!是否有角色->{0}" ,_isHasPlayer), _currentServer.id ,_accountId.ToString());
        if (OnLoginResultEvent != null) {
            OnLoginResultEvent(_loginResult);
        }

        ReqServerInfo();
        if (Global.LOG) {
            Debug.Log(string.Format("@@@Finish login, result: {0}, have player: {1}, is reconnect login: {2}, is rapid login: {3}, Time: {4}", isSuccess, _isHasPlayer, _isReconnectLogin, _isRapidLogin, Time.realtimeSinceStartup));
        }
    }

    private void ReqServerInfo() {
        HttpLogMgr.SendLog(10, "拉取服务器开服信息!");
        ReqServerInfoMessage msg = new ReqServerInfoMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
    }

    void ResServerInfoMessage(Message message)
    {
        HttpLogMgr.SendLog(11, "拉取服务器开服信息完成!");
        ResServerInfoMessage msg = message as ResServerInfoMessage;
        _serverStartTime = msg.ServerOpenTime;
    }

    private void ResCreatePlayer(Message msg) {
        HttpLogMgr.SendLog(1, "创角返回!");

        ResCreatePlayerResultMessage createPlayerResultMsg = msg as ResCreatePlayerResultMessage;
        CreatePlayerResult result = (CreatePlayerResult) createPlayerResultMsg.ErrId;

        _isCreatePlayerSuccess = result == CreatePlayerResult.Success;
        _isHasPlayer = _isCreatePlayerSuccess;
        Debug.LogWarningFormat("@@@Finish create player: success {0} time -> {1}", _isCreatePlayerSuccess, Time.realtimeSinceStartup);
        State = _isCreatePlayerSuccess ? LoginState.LoginSuccess : LoginState.LoginSuccessNoPlayer;
        if (OnFinishCreatePlayerEvent != null) {
            OnFinishCreatePlayerEvent(result);
        }
    }

    private void ResGameStart(Message msg) {
        HttpLogMgr.SendLog(1, "resGameStart!");
        UnityNetWork netWork = Singleton<UnityNetWork>.Instance;
        if (IsReconnecting) {
            if (!_isRapidLogin) {
                netWork.ClearFailedToSendMessage();
            }
            FinishReconnect(true);
        }

        _loginReceivedMessageCount = netWork.ReceivedMessageCount;
        State = LoginState.GameStart;
        if (Global.LOG) {
            Debug.LogFormat("@@@Game start, Time -> {0} ", Time.realtimeSinceStartup);
        }
    }
    #endregion

    #region 异常状态

    void ReqGuestLogin() {
        ReqGuestLoginMessage message = new ReqGuestLoginMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(message);
    }

    void ResGuestLogin(Message msg) {
    }

    void ResCloseGameServerMsg(Message msg) {
        _isAutoReconnectDisabled = true;
        ResCloseGameServerMessage resMsg = msg as ResCloseGameServerMessage;
        if (resMsg.Type == 3) {
            Singleton<AlertMgr>.Instance.OpenYesPanel(LanUtil.GetLanStr(2205), ExitClient);
            return;
        }

        string content = LanUtil.GetLanStr(5615);
        switch ((CloseGameServerResult) resMsg.Type) {
            case CloseGameServerResult.CloseServer:
                content = LanUtil.GetLanStr(5615);
                break;
            case CloseGameServerResult.AccountConflicting:
                content = LanUtil.GetLanStr(5626);
                break;
            case CloseGameServerResult.BannedAccount:
                content = LanUtil.GetLanStr(5627);
                break;
        }
        Singleton<AlertMgr>.Instance.OpenYesPanel(content, Logout);
    }

    private void Logout(bool yesOrNo) {
        Logout(string.Empty);
    }
    private void ExitClient(bool yesOrNo) {
        Application.Quit();
    }

    #endregion

    #region define

    public struct DeviceInfo {
        public string uniqueIdentifier;
        public string deviceModel;
        public string operatingSystem;
        public int systemMemorySize;
    }

    #endregion

    #region status

    private bool _isDownloadingServerList;

    private DebugMode _debugMode;

    #endregion

    #region 缓存/游戏公告

    private string _announcement;

    #endregion

    #region 选择的服务器/账户/登陆状态等

    private List<ServerGroupInfo> _groupServerList = new List<ServerGroupInfo>();
    private List<ServerInfo> _allServerInfoList = new List<ServerInfo>();

    private ServerInfo _currentServer, _lastServer;
    private string _accountName = string.Empty, _password = string.Empty;
    private string _platformId = string.Empty;//用户ID
    private string _gangLeaderAccountName = string.Empty;//联盟长账号
    private LoginResult _loginResult;
    private bool _isHasPlayer = false;//是否有角色了
    private long _accountId;//账号ID
    private long _roleCreateTime;//角色创建时间
    private bool _isCreatePlayerSuccess = false;//是否创建角色成功
    private long _serverStartTime = 0;//服务器开服时间
    private AccountServerInfo _lastAccountServerInfo = new AccountServerInfo();//上次登录的账号信息

    #endregion

    #region 网络连接

    const int MAX_RECONNECT_COUNT = 2;
    const float RECONNECT_RETRY_DELAY = 2;

    private LoginState _preState;
    private LoginState _state;
    private LoginState _lastState;
    private int _reconnectCount = 0;
    private float _lastReconnectTime = 0;

    private bool _isAllowRapidLogin = false;
    private bool _isReconnectAutoLogin = false;

    private bool _isHandlingNetDrop = false;
    private bool _isLoginReconnect = false;
    private bool _isAutoReconnectDisabled = false;
    private TimerEvent _reconnectCallBack = null;

    #endregion

    #region 登陆验证 

    private bool _isReconnectLogin;
    private bool _isRapidLogin;
    private int _loginReceivedMessageCount;
    private int _inGameReceivedMessageCount;

    private List<string> _cachedAccountsList;

    #endregion

    #region 游戏开始

    private bool _isInitedCurrentServer;
    private bool _isAutoStartGame = true;

    private string _userId;
    private string _channel;
    private string _productCode;
    private string _channelLabel;
    private string _userName;
    private string _customParams;
    private string _loginSign;
    private long _time;
    private string _deviceInfo;

    #endregion

    #region 游戏流程消息
    private string _nickname;

    #endregion
}
