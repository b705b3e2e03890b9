using System.Collections.Generic;

/// <summary>
/// Events ("camps") of CampType. Each event is a MainCamp whose group is its CampType value. The
/// full list replaces every event; a single entry update adds or replaces one entry.
/// </summary>
public class CampMgr : TypedCampMgr<MainCamp, CampVo>
{
    public event Callback OnActivitiesChangeEvent;
    public event Callback<CampType> OnActivityChangeEvent;
    public event Callback OnActivityRewardItemsEvent;
    public event Callback<CampVo> SingleCampVoChangedEvent;
    /// <summary>
    /// The result of a gift-code exchange: 0 success, else why it was refused.
    /// </summary>
    public event Callback<int> OnExchangeCodeRewardEvent;

    private List<ItemInfo> _rewardItems = new List<ItemInfo>();
    private List<SoulPieceInfo> _showCharacters = new List<SoulPieceInfo>();

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResCampInfosMessage += ResCampInfos;
        protocol.OnResCampInfoMessage += ResCampInfo;
        protocol.OnResCampRewardMessage += ResCampReward;
        protocol.OnResExchangeCodeRewardMessage += ResExchangeCodeReward;
    }

    public override void OnLogin(bool isInit)
    {
        base.OnLogin(isInit);
        if (isInit == false)
            return;
        _rewardItems.Clear();
        _showCharacters.Clear();
    }

    /// <summary>
    /// The events have no open level: their menu is open from the game start.
    /// </summary>
    public override void OnStart(bool isInit)
    {
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Camp, true);
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;
            protocol.OnResCampInfosMessage -= ResCampInfos;
            protocol.OnResCampInfoMessage -= ResCampInfo;
            protocol.OnResCampRewardMessage -= ResCampReward;
            protocol.OnResExchangeCodeRewardMessage -= ResExchangeCodeReward;
        }
    }

    /// <summary>
    /// Exchanges a gift code for its reward; answered with ResExchangeCodeRewardMessage.
    /// </summary>
    public void ReqExchangeCodeReward(string code)
    {
        ReqExchangeCodeRewardMessage message = new ReqExchangeCodeRewardMessage();
        message.Code = code;
        Singleton<UnityNetWork>.Instance.SendMessage(message);
    }

    /// <summary>
    /// The items of the last reward, of CampMgr's or CampSpecialMgr's events.
    /// </summary>
    public List<ItemInfo> RewardItems
    {
        get { return _rewardItems; }
    }

    /// <summary>
    /// The characters of the last reward, shown one by one before the items.
    /// </summary>
    public List<SoulPieceInfo> ShowCharacters
    {
        get { return _showCharacters; }
    }

    /// <summary>
    /// Null when no event of the type is running.
    /// </summary>
    public MainCamp GetMainCampByType(CampType type)
    {
        return GetMainCamp((int)type);
    }

    /// <summary>
    /// The setting of the running one-off event of the type for the key (e.g. a lottery type), or
    /// -1 when none runs. A key of -1 takes the event's first entry whatever its key.
    /// </summary>
    public int GetOpenedSystemParam(CampType type, int key)
    {
        MainCamp mainCamp = GetMainCampByType(type);
        if (mainCamp == null)
            return -1;
        foreach (var item in mainCamp.campDic)
        {
            List<CampVo> list = item.Value;
            for (int i = 0; i < list.Count; i++)
            {
                if (key == -1 || list[i].SystemKey == key)
                    return list[i].SystemParam;
            }
        }
        return -1;
    }

    /// <summary>
    /// Claims the entry's reward (or makes its exchange); the server answers with the reward and
    /// the changed entry.
    /// </summary>
    public void ReqGetReward(int id, int mainGroup, int subGroup)
    {
        ReqCampRewardMessage req = new ReqCampRewardMessage();
        req.Id = id;
        req.MainGroup = mainGroup;
        req.SubGroup = subGroup;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }

    protected override MainCamp NewMainCamp(int group, CampEntranceType entranceType)
    {
        return new MainCamp(group, entranceType);
    }

    #region Net
    private void ResExchangeCodeReward(Message msg)
    {
        ResExchangeCodeRewardMessage message = msg as ResExchangeCodeRewardMessage;
        if (OnExchangeCodeRewardEvent != null)
            OnExchangeCodeRewardEvent(message.Result);
    }

    private void ResCampInfos(Message msg)
    {
        ResCampInfosMessage message = msg as ResCampInfosMessage;
        List<CampVo> list = message.CampVoList;
        MainCampList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            AddCampVo(list[i]);
        }
        if (OnActivitiesChangeEvent != null)
            OnActivitiesChangeEvent();
    }

    private void ResCampInfo(Message msg)
    {
        ResCampInfoMessage message = msg as ResCampInfoMessage;
        CampVo campVo = message.CampVo;
        AddCampVo(campVo);
        if (SingleCampVoChangedEvent != null)
            SingleCampVoChangedEvent(campVo);
        if (OnActivityChangeEvent != null)
            OnActivityChangeEvent((CampType)campVo.MainGroup);
    }

    /// <summary>
    /// The reward lists are kept for both managers' events; only a reward of CampMgr's own events
    /// raises OnActivityRewardItemsEvent here, CampSpecialMgr raises its own.
    /// </summary>
    private void ResCampReward(Message msg)
    {
        ResCampRewardMessage message = msg as ResCampRewardMessage;
        _rewardItems.Clear();
        _rewardItems.AddRange(message.RewardList);
        _showCharacters.Clear();
        _showCharacters.AddRange(message.ShowCharacterList);
        if (!message.IsExtend && OnActivityRewardItemsEvent != null)
            OnActivityRewardItemsEvent();
    }
    #endregion
}
