using System.Collections.Generic;

/// <summary>
/// Events ("camps") of CampTypeExtend. Each event is a MainCampExtend whose group is its
/// CampTypeExtend value. Rewards are kept by CampMgr, which reads the same reward message.
/// </summary>
public class CampSpecialMgr : TypedCampMgr<MainCampExtend, CampVoExtend>
{
    public event Callback OnActivitiesChangeEvent;
    public event Callback OnActivityRewardItemsEvent;
    public event Callback<CampVoExtend> SingleCampVoChangedEvent;
    public event Callback<CampTypeExtend> OnDeleteActivityEvent;
    /// <summary>
    /// Raised each second, for the events' countdowns.
    /// </summary>
    public event Callback TickEvent;

    private TimerEvent _tickTimer;

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResCampExtendInfosMessage += ResCampExtendInfos;
        protocol.OnResCampExtendInfoMessage += ResCampExtendInfo;
        protocol.OnResCampRewardMessage += ResCampReward;
    }

    public override void OnStart(bool isInit)
    {
        if (_tickTimer == null)
            _tickTimer = Singleton<TimerEventMgr>.Instance.Add(1f, Tick, 0, 1f, TimeType.Unscaled);
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;
            protocol.OnResCampExtendInfosMessage -= ResCampExtendInfos;
            protocol.OnResCampExtendInfoMessage -= ResCampExtendInfo;
            protocol.OnResCampRewardMessage -= ResCampReward;
        }
        if (_tickTimer != null)
        {
            _tickTimer.Cancel();
            _tickTimer = null;
        }
    }

    private void Tick()
    {
        if (TickEvent != null)
            TickEvent();
    }

    /// <summary>
    /// Null when no event of the type is running.
    /// </summary>
    public MainCampExtend GetMainCampByType(CampTypeExtend type)
    {
        return GetMainCamp((int)type);
    }

    /// <summary>
    /// The entries by sub group of the first event of the entrance, or null.
    /// </summary>
    public Dictionary<int, List<CampVoExtend>> GetInfoDicByEntranceType(CampEntranceType entranceType)
    {
        MainCampExtend mainCamp = FindMainCampByEntranceType(entranceType);
        return mainCamp == null ? null : mainCamp.campDic;
    }

    /// <summary>
    /// The entry of any running event with the id, or null.
    /// </summary>
    public CampVoExtend GetCampVo(int id)
    {
        for (int i = 0; i < MainCampList.Count; i++)
        {
            foreach (var item in MainCampList[i].campDic)
            {
                CampVoExtend campVo = item.Value.Find(delegate(CampVoExtend vo) { return vo.Id == id; });
                if (campVo != null)
                    return campVo;
            }
        }
        return null;
    }

    /// <summary>
    /// Claims the entry's reward (or makes its exchange); the server answers with the reward and
    /// the changed entry.
    /// </summary>
    public void ReqExchange(int id)
    {
        ReqCampExchangeMessage req = new ReqCampExchangeMessage();
        req.Id = id;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }

    protected override MainCampExtend NewMainCamp(int group, CampEntranceType entranceType)
    {
        return new MainCampExtend(group, entranceType);
    }

    private void AddExtendCampVo(CampVoExtend campVo)
    {
        AddCampVo(campVo).SetLeftTime(campVo.LeftTime);
    }

    #region Net
    private void ResCampExtendInfos(Message msg)
    {
        ResCampExtendInfosMessage message = msg as ResCampExtendInfosMessage;
        List<CampVoExtend> list = message.CampVoList;
        List<MainCampExtend> oldList = new List<MainCampExtend>(MainCampList);
        MainCampList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            AddExtendCampVo(list[i]);
        }
        // An event missing from the full list has ended.
        for (int i = 0; i < oldList.Count; i++)
        {
            if (GetMainCampByType((CampTypeExtend)oldList[i].group) == null && OnDeleteActivityEvent != null)
                OnDeleteActivityEvent((CampTypeExtend)oldList[i].group);
        }
        if (OnActivitiesChangeEvent != null)
            OnActivitiesChangeEvent();
    }

    private void ResCampExtendInfo(Message msg)
    {
        ResCampExtendInfoMessage message = msg as ResCampExtendInfoMessage;
        AddExtendCampVo(message.CampVo);
        if (SingleCampVoChangedEvent != null)
            SingleCampVoChangedEvent(message.CampVo);
    }

    private void ResCampReward(Message msg)
    {
        ResCampRewardMessage message = msg as ResCampRewardMessage;
        if (message.IsExtend && OnActivityRewardItemsEvent != null)
            OnActivityRewardItemsEvent();
    }
    #endregion
}
