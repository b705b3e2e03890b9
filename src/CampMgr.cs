using System.Collections.Generic;

/// <summary>
/// Events ("camps") of CampType. Each event is a MainCamp whose group is its CampType value. The
/// full list replaces every event; a single entry update adds or replaces one entry.
/// </summary>
public class CampMgr : GameSystem
{
    public event Callback OnActivitiesChangeEvent;
    public event Callback<CampType> OnActivityChangeEvent;
    public event Callback OnActivityRewardItemsEvent;
    public event Callback<CampVo> SingleCampVoChangedEvent;
    /// <summary>
    /// The result of a gift-code exchange: 0 success, else why it was refused.
    /// </summary>
    public event Callback<int> OnExchangeCodeRewardEvent;

    private List<MainCamp> _mainCampList = new List<MainCamp>();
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
        if (isInit == false)
            return;
        _mainCampList.Clear();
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
    /// Ordered by group.
    /// </summary>
    public List<MainCamp> MainCampList
    {
        get { return _mainCampList; }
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
        for (int i = 0; i < _mainCampList.Count; i++)
        {
            if (_mainCampList[i].group == (int)type)
                return _mainCampList[i];
        }
        return null;
    }

    public bool CanGetReward(MainCamp mainCamp)
    {
        return mainCamp != null && mainCamp.CanGetReward();
    }

    /// <summary>
    /// The first event of the entrance with a reward to take, else its first event, else 0.
    /// </summary>
    public int GetDefaultMainGroupExtend(CampEntranceType entranceType)
    {
        int defaultGroup = 0;
        for (int i = 0; i < _mainCampList.Count; i++)
        {
            MainCamp mainCamp = _mainCampList[i];
            if (mainCamp.entranceType != entranceType)
                continue;
            if (mainCamp.CanGetReward())
                return mainCamp.group;
            if (defaultGroup == 0)
                defaultGroup = mainCamp.group;
        }
        return defaultGroup;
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

    private MainCamp AddCampVo(CampVo campVo)
    {
        MainCamp mainCamp = GetMainCampByType((CampType)campVo.MainGroup);
        if (mainCamp == null)
        {
            mainCamp = new MainCamp(campVo.MainGroup, campVo.EntranceType);
            _mainCampList.Add(mainCamp);
            _mainCampList.Sort(BaseMainCamp.SortByGroup);
        }
        mainCamp.SetCampVo(campVo);
        return mainCamp;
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
        _mainCampList.Clear();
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
