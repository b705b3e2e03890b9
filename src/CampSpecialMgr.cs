using System.Collections.Generic;

/// <summary>
/// Events ("camps") of CampTypeExtend. Each event is a MainCampExtend whose group is its
/// CampTypeExtend value. Rewards are kept by CampMgr, which reads the same reward message.
/// </summary>
public class CampSpecialMgr : GameSystem
{
    public event Callback OnActivitiesChangeEvent;
    public event Callback OnActivityRewardItemsEvent;
    public event Callback<CampVoExtend> SingleCampVoChangedEvent;
    public event Callback<CampTypeExtend> OnDeleteActivityEvent;

    private List<MainCampExtend> _mainCampList = new List<MainCampExtend>();

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResCampExtendInfosMessage += ResCampExtendInfos;
        protocol.OnResCampExtendInfoMessage += ResCampExtendInfo;
        protocol.OnResCampRewardMessage += ResCampReward;
    }

    public override void OnLogin(bool isInit)
    {
        if (isInit == false)
            return;
        _mainCampList.Clear();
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
    }

    /// <summary>
    /// Ordered by group.
    /// </summary>
    public List<MainCampExtend> MainCampList
    {
        get { return _mainCampList; }
    }

    /// <summary>
    /// Null when no event of the type is running.
    /// </summary>
    public MainCampExtend GetMainCampByType(CampTypeExtend type)
    {
        for (int i = 0; i < _mainCampList.Count; i++)
        {
            if (_mainCampList[i].group == (int)type)
                return _mainCampList[i];
        }
        return null;
    }

    public bool CanGetReward(MainCampExtend mainCamp)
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
            MainCampExtend mainCamp = _mainCampList[i];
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
    /// The entries by sub group of the first event of the entrance, or null.
    /// </summary>
    public Dictionary<int, List<CampVoExtend>> GetInfoDicByEntranceType(CampEntranceType entranceType)
    {
        for (int i = 0; i < _mainCampList.Count; i++)
        {
            if (_mainCampList[i].entranceType == entranceType)
                return _mainCampList[i].campDic;
        }
        return null;
    }

    public CampVoExtend GetCampVo(int id, int mainGroup, int subGroup)
    {
        MainCampExtend mainCamp = GetMainCampByType((CampTypeExtend)mainGroup);
        List<CampVoExtend> list = mainCamp == null ? null : mainCamp.GetCampVoList(subGroup);
        return list == null ? null : list.Find(delegate(CampVoExtend vo) { return vo.Id == id; });
    }

    /// <summary>
    /// The reward item that would not fit in the bag, or null. The client knows no bag limit, so
    /// every reward fits.
    /// </summary>
    public static ItemInfo GetFullItemAfterReward(List<CampBaseReward> rewardList)
    {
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

    private void AddCampVo(CampVoExtend campVo)
    {
        MainCampExtend mainCamp = GetMainCampByType((CampTypeExtend)campVo.MainGroup);
        if (mainCamp == null)
        {
            mainCamp = new MainCampExtend(campVo.MainGroup, campVo.EntranceType);
            _mainCampList.Add(mainCamp);
            _mainCampList.Sort(BaseMainCamp.SortByGroup);
        }
        mainCamp.SetCampVo(campVo);
    }

    #region Net
    private void ResCampExtendInfos(Message msg)
    {
        ResCampExtendInfosMessage message = msg as ResCampExtendInfosMessage;
        List<CampVoExtend> list = message.CampVoList;
        List<MainCampExtend> oldList = new List<MainCampExtend>(_mainCampList);
        _mainCampList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            AddCampVo(list[i]);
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
        AddCampVo(message.CampVo);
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
