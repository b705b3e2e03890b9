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
        _mainCampList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            AddCampVo(list[i]);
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
