/*
 * Runs a full resource update and tracks a reward tied to it. ForceUpdate or BackgroundUpdate sets
 * the force flag, creates the package folders and posts a version request over HTTP. When the
 * reply or its failure comes back, the chosen version's resource list file is handed to
 * GameUpdate's ResourceUpdateManager. State changes reported back by that manager can open the
 * update panel, raise OnStartUpdateEvent and schedule a retry timer when the network is
 * unreachable or mobile only. On success they mark the update done, then either prompt a restart
 * or raise the reward notice. Server messages set the reward flag and list, and ReqReward sends a
 * claim only when both the reward flag and the success flag are true.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using GameUpdate;
public class AllResourceUpdateManager : GameSystem, IAllResourceUpdate
{
    private bool _isForceUpdate;                     // 是否强制更新
    /// <summary>
    /// Set only by the reward-init message, to true when its State is 0. A claim reply with Result
    /// 0 or 1 clears it. ReqReward will not send a claim while it is false.
    /// </summary>
    private bool _hasReward;
    /// <summary>
    /// Each version callback first sets this to AppConst.ServerGameVersionCache, and only a reply
    /// with code 0 replaces it. UpdateResource reads it to pick the resource list file.
    /// </summary>
    private GameVersion _serverGameVersion;
    /// <summary>
    /// Retry timer for network failures. At most one is held, because any existing timer is
    /// cancelled before a new one is added. It is cancelled on success, when a retry starts, or
    /// when the update panel is found open.
    /// </summary>
    private TimerEvent _timer;
    /// <summary>
    /// The init message replaces this list object rather than filling it in place, so a caller that
    /// kept the previous list from RewardList still holds the old contents.
    /// </summary>
    private List<ItemInfo> _rewardList = new List<ItemInfo>();
    /// <summary>
    /// Reset in Init and set to true only when the update finishes with Success. ReqReward also
    /// checks it.
    /// </summary>
    private bool _allResourceUpdateSuccessed = false;
    
    /// <summary>
    /// Created in Init. StartUpdate and DownloadServerGameVerion dereference it, so Init must have
    /// run with updates enabled before either is called.
    /// </summary>
    private LhslGameUpdateConfig _config;
    private bool _isOldPlayer = false;

    /// <summary>
    /// The protocol handlers are attached here rather than in Init, so reward messages are handled
    /// even when AppConst.IsDisableUpdate makes Init return early.
    /// </summary>
    public AllResourceUpdateManager()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResGetResourceUpdateRewardMessage += ResGetResourceUpdateRewardMsg;
        protocol.OnResResourceUpdateRewardInitMessage += ResResourceUpdateRewardInitMsg;
    }

    public event Callback<bool> OnStartUpdateEvent;
    public event Callback OnRewardStateEvent;
    public event Callback OnReceiveRewardEvent;
    public event Callback OnRewardNoticeEvent;
    
    /// <summary>
    /// The private setter skips the assignment when the value is unchanged. BackgroundUpdate,
    /// ForceUpdate and ContinueForceUpdate write the field directly instead.
    /// </summary>
    public bool IsForceUpdate
    {
        get { return _isForceUpdate;}
        private set
        {
            if(_isForceUpdate == value)
            {
                return;
            }
            _isForceUpdate = value;
        }
    }

    public List<ItemInfo> RewardList
    {
        get { return _rewardList; }
    }

    public bool HasReward
    {
        get { return _hasReward; }
    }

    public bool AllResourceUpdateSuccessed
    {
        get { return _allResourceUpdateSuccessed; }
    }

    public override void Init()
    {
        // When updates are disabled, Init returns before _config is created and before any
        // subscription is made, so no update-state, player, mission or level handler ever runs.
        if(AppConst.IsDisableUpdate)
        {
            return;
        }
        _config = new LhslGameUpdateConfig();
        _config.InitConfig();

        ResourceUpdateManager resourceUpdateMgr = Singleton<GameUpdate.ResourceUpdateManager>.Instance;
        resourceUpdateMgr.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;
        Singleton<GameManager>.Instance.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
        Singleton<GameManager>.Instance.Mission.OnLevelRecordChangedEvent += OnLevelRecordChanged;
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.LevelStartEvent += LevelStart;
        _allResourceUpdateSuccessed = false;
    }

    private void LevelStart()
    {
        // Only the main level triggers CheckUpdate.
        if (Singleton<LevelManager>.Instance.IsMainLevel)
        {
            CheckUpdate();
        }
    }

    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            Protocol protocol = network.Protocol;
            protocol.OnResGetResourceUpdateRewardMessage -= ResGetResourceUpdateRewardMsg;
            protocol.OnResResourceUpdateRewardInitMessage -= ResResourceUpdateRewardInitMsg;
        }

        // Protocol handlers are removed whatever the flag, because the constructor always adds
        // them. The rest is removed only when Init could have added it.
        if (AppConst.IsDisableUpdate)
        {
            return;
        }

        GameManager gameMgr = Singleton<GameManager>.Instance;
        // Each singleton is null-checked, because its instance may be gone at teardown.
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
            gameMgr.Mission.OnLevelRecordChangedEvent -= OnLevelRecordChanged;
        }

        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (levelMgr != null)
        {
            levelMgr.LevelStartEvent -= LevelStart;
        }

        base.Destroy();
    }

    public override void OnStart(bool isInit)
    {
        if(!isInit)
        {
            return;
        }
    }

    #region 消息处理

    private void ResGetResourceUpdateRewardMsg(Message message)
    {
        ResGetResourceUpdateRewardMessage msg = message as ResGetResourceUpdateRewardMessage;
        // With Result 0, the flag is cleared and both the receive and state events fire. With
        // Result 1, the flag is cleared and only the state event fires. Any other value leaves all
        // state unchanged and is only logged in debug builds.
        if(msg.Result == 0)
        {
            _hasReward = false;
            if(OnReceiveRewardEvent != null)
            {
                OnReceiveRewardEvent();
            }
            if(OnRewardStateEvent != null)
            {
                OnRewardStateEvent();
            }
        }
        else if(msg.Result == 1)
        {
            _hasReward = false;
            if(OnRewardStateEvent != null)
            {
                OnRewardStateEvent();
            }
        }
        else
        {
            if(Global.DEBUG)
            {
                Debug.LogWarning("ResGetResourceUpdateRewardMessage result error: " + msg.Result);
            }    
        }
    }

    private void ResResourceUpdateRewardInitMsg(Message message)
    {
        ResResourceUpdateRewardInitMessage msg = message as ResResourceUpdateRewardInitMessage;
        // A State of 0 marks the reward as available and any other value clears it. The reward
        // list is taken from the message in both cases.
        _hasReward = msg.State == 0;
        _rewardList = msg.GetRewardList();

        if(OnRewardStateEvent != null)
        {
            OnRewardStateEvent();
        }
    }

    #endregion

    private void CheckUpdate()
    {
        if (AppConst.allResourceUpdateSuccessed)
        {
            return;
        }
    }

    /// <summary>
    /// 后台更新
    /// </summary>
    public void BackgroundUpdate()
    {
        // The field must be written before StartUpdate, because OnResourUpdateStateChanged reads
        // IsForceUpdate later to decide whether to open the update panel.
        _isForceUpdate = false;
        StartUpdate();
    }

    

    /// <summary>
    /// 强制更新
    /// </summary>
    public void ForceUpdate()
    {
        // Force mode makes the later Updating state open ResourceUpdatePanel.
        _isForceUpdate = true;
        StartUpdate();
    }

    private void DownloadServerGameVerion()
    {
        // The shared Global.defaultStringBuilder is cleared first, and its text is copied out with
        // ToString before the request. The body is form-encoded, for example
        // "gameAlias=a&channelKey=b&country=c&deviceId=d&appVersion=1.0".
        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();
        sb.AppendFormat("gameAlias={0}", _config.GameAlias);
        sb.AppendFormat("&channelKey={0}", _config.Channel);
        sb.AppendFormat("&country={0}", _config.Country);
        sb.AppendFormat("&deviceId={0}", _config.DeviceId);
        sb.AppendFormat("&appVersion={0}", _config.LocalAppVersion);
        string content = sb.ToString();
        // The reply arrives in OnDownloadedGameVersion, which continues the update.
        Singleton<HttpSynRequestMgr>.Instance.StartHttpRequest(AppConst.GameVersionUrl, OnDownloadedGameVersion, content);
        Debug.LogFormat(" AllResourceUpdateManager AppConst.GameVersionUrl:{0} postContent:{1}", AppConst.GameVersionUrl, content);
    }

    private void OnDownloadedGameVersion(bool isSuccess, string content)
    {
        // Seeding from the cache means every failure path still leaves a version in place, because
        // the finally block always calls UpdateResource. The failure paths are a false flag, a
        // nonzero code and an exception.
        _serverGameVersion = AppConst.ServerGameVersionCache;
        try
        {
            // This check only logs, and deserialization still runs. If the content cannot yield a
            // response, the exception raised is caught below and the cached version stays in
            // place.
            if (!isSuccess || string.IsNullOrEmpty(content))
            {
                Debug.LogWarning("failed download game version server");
            }
            GameVersionRespose response = JsonConvert.DeserializeObject<GameVersionRespose>(content);
            int code = response.code;
            if (code != 0)
            {
                Debug.LogWarning("download game version server error: " + code);
            }
            else
            {
                _serverGameVersion = response.data;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning("download game version server exception:" + ex);
        }
        finally
        {
            UpdateResource();
        }
    }

    /// <summary>
    /// Reply shape read by Newtonsoft, which maps the public fields by name. Only code 0 makes
    /// OnDownloadedGameVersion use data.
    /// </summary>
    public class GameVersionRespose
    {
        public int code;
        public GameVersion data;
    }

    /// <summary>
    /// Each call creates the package folders and then requests the version. The resource update
    /// itself starts only in the HTTP callback.
    /// </summary>
    public void StartUpdate()
    {
        _config.CreateAllPackageFolder();
        DownloadServerGameVerion();
    }

    public void UpdateResource()
    {
        Debug.Log("AllResourceUpdateManager StartResourceUpdate---");
        // Init is given the list file name and the config, and must come before
        // StartResourceUpdate. Progress then comes back through OnResourUpdateStateChanged.
        Singleton<ResourceUpdateManager>.Instance.Init(_serverGameVersion.GetResourceListFileName(), _config);
        Singleton<ResourceUpdateManager>.Instance.StartResourceUpdate();
    }

    /// <summary>
    /// 资源更新状态发生了变化
    /// </summary>
    /// <param name="state"></param>
    private void OnResourUpdateStateChanged(ResourceUpdateState state)
    {
        GameUpdate.ResourceUpdateManager resourceUpdateMgr = Singleton<GameUpdate.ResourceUpdateManager>.Instance;
        // While Updating with NeedUpdateCount above 0, the panel opens only in force mode.
        // OnStartUpdateEvent fires in both modes and carries the mode flag.
        if (state == ResourceUpdateState.Updating)
        {
            if (resourceUpdateMgr.NeedUpdateCount > 0)
            {
                // 如果需要更新资源，打开资源跟新界面
                if (IsForceUpdate)
                {
                    Debug.LogFormat("AllResourceUpdateManager NeedUpdateCount:{0}",resourceUpdateMgr.NeedUpdateCount);
                    Singleton<UIManager>.Instance.OpenPanel(PanelType.ResourceUpdatePanel,false);
                }
                if (OnStartUpdateEvent != null)
                {
                    OnStartUpdateEvent(IsForceUpdate);
                }
            }
        }
        else if (state == ResourceUpdateState.Finished)
        {
            ResourceUpdateResult result = resourceUpdateMgr.UpdateResult;
            // A failed finish raises OnStartUpdateEvent again with the current mode.
            if (result != ResourceUpdateResult.Success)
            {
                if (OnStartUpdateEvent != null)
                {
                    OnStartUpdateEvent(IsForceUpdate);
                }
                // A retry timer is scheduled for either network result only while the update panel
                // is closed. The timer uses unscaled time, so the game's time scale does not
                // affect it.
                if (result == ResourceUpdateResult.NetworkOnlyReachableViaWWAN || result == ResourceUpdateResult.NetworkNotReachable)
                {
                    // 网络切换,盯着网络切换进行重试
                    if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel))
                    {
                        if (_timer != null)
                        {
                            _timer.Cancel();
                            _timer = null;
                        }
                        _timer = Singleton<TimerEventMgr>.Instance.Add(2, CheckUpdateResult, 0, 2, TimeType.Unscaled); 
                    }
                }
            }
            else
            {
                _allResourceUpdateSuccessed = true;
                if (_timer != null)
                {
                    _timer.Cancel();
                    _timer = null;
                }

                // A restart is prompted only when every needed file succeeded and at least one
                // did, for example NeedUpdateCount 3 with UpdateSuccessCount 3. With 0 and 0
                // nothing was downloaded, so the reward notice fires instead.
                if ((resourceUpdateMgr.NeedUpdateCount == resourceUpdateMgr.UpdateSuccessCount) && resourceUpdateMgr.UpdateSuccessCount > 0)
                {
                    //资源有更新的或者新资源下载的
                    Singleton<AlertMgr>.Instance.OpenYesPanel("更新完成请重启游戏", ExitGame);
                }
                else
                {
                    if (OnRewardNoticeEvent != null)
                    {
                        OnRewardNoticeEvent();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The answer flag is ignored, so closing the panel either way restarts.
    /// </summary>
    private void ExitGame(bool yesOrNo)
    {
        RestartUtil.Restart();
    }

    /// <summary>
    /// 请求奖励
    /// </summary>
    public void ReqReward()
    {
        // Both must hold: the server offered a reward and this session's update succeeded.
        if (!_hasReward || !_allResourceUpdateSuccessed)
        {
            return;
        }

        ReqGetResourceUpdateRewardMessage message = new ReqGetResourceUpdateRewardMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(message);
    }

    /// <summary>
    /// 确认资源是否更新成功或者网络是否恢复 如果没有就重试
    /// </summary>
    private void CheckUpdateResult()
    {
        // If the panel is open, the timer is dropped. Otherwise a retry happens only when the
        // update is still Finished with a network failure and reachability is now local area
        // network; the retry then stops the timer. Anything else leaves the timer in place.
        if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel))
        {
            ResourceUpdateManager resourcemgr = Singleton<GameUpdate.ResourceUpdateManager>.Instance;
            ResourceUpdateState ResoureState = resourcemgr.UpdateState;
            ResourceUpdateResult ResourceResult = resourcemgr.UpdateResult;
            if (ResoureState == ResourceUpdateState.Finished)
            {
                if (ResourceResult == ResourceUpdateResult.NetworkNotReachable || ResourceResult == ResourceUpdateResult.NetworkOnlyReachableViaWWAN)
                {
                    if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                    {
                        Singleton<GameUpdate.ResourceUpdateManager>.Instance.StartResourceUpdate();
                        _timer.Cancel();
                        _timer = null;
                    }
                }
            }
        }
        else
        {
            _timer.Cancel();
            _timer = null;
        }
    }

    /// <summary>
    /// 玩家属性发生了变化
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    private void OnPlayerAttributeChanged(PlayerAttributeType type, int value)
    {
        if (type != PlayerAttributeType.Level)
        {
            return;
        }
        if (_allResourceUpdateSuccessed)
        {
            return;
        }
    }

    /// <summary>
    /// 关卡发生了变化
    /// </summary>
    private void OnLevelRecordChanged()
    {
    }

    /// <summary>
    /// 继续强制更新
    /// </summary>
    public void ContinueForceUpdate()
    {
        // While an update is running, this switches it to force mode, opens the panel if it is
        // closed and raises OnStartUpdateEvent. A failed finish restarts from the version request
        // through ForceUpdate. A successful finish and any other state do nothing.
        if (AppConst.IsDisableUpdate)
        {
            return;
        }
        ResourceUpdateManager resourceUpdateMgr = Singleton<GameUpdate.ResourceUpdateManager>.Instance;
        ResourceUpdateState state = resourceUpdateMgr.UpdateState;
        ResourceUpdateResult result = resourceUpdateMgr.UpdateResult;
        if (state == ResourceUpdateState.Updating)
        {
            _isForceUpdate = true;
            if (!Singleton<UIManager>.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel))
            {
                Singleton<UIManager>.Instance.OpenPanel(PanelType.ResourceUpdatePanel, false);
            }
            if (OnStartUpdateEvent != null)
            {
                OnStartUpdateEvent(IsForceUpdate);
            }
        }
        else if (state == ResourceUpdateState.Finished)
        {
            if (result != ResourceUpdateResult.Success)
            {
                ForceUpdate();
            }
        }
    }
}
