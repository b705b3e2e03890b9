/*
 * Stores archive entries from the server, grouped by tab and within each tab by CharacterId, and
 * tracks whether any entry can be activated. ArchiveMgr sorts the full list into six MainArchive
 * buckets by TabId, with unknown tabs going to Other. It also keeps a flat list that holds the
 * same objects. Single-entry, activation and one-key messages update entry state and raise
 * SingleArchiveChangeEvent. Each also recomputes HasCanActiveArchive from the flat list, which
 * raises OnCanActiveArchiveChangeEvent. Activation requests are checked locally for system unlock
 * and entry state before they are sent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tab's entries: archiveDic holds every entry per CharacterId group, and tabInfoList holds one
/// representative per group. ArchiveMgr fills both and then calls Init.
/// </summary>
public class MainArchive
{
    public MainArchiveTab archiveTab;
    //总目录
    public List<ArchiveInfo> tabInfoList = new List<ArchiveInfo>();
    //<页签Id,该页签下所有的档案信息>
    public Dictionary<int, List<ArchiveInfo>> archiveDic = new Dictionary<int, List<ArchiveInfo>>();

    public void Clear()
    {
        // Force is only a placeholder until InitArchiveInfos calls Init with the real tab.
        archiveTab = MainArchiveTab.Force;
        tabInfoList.Clear();
        archiveDic.Clear();
    }

    /// <summary>
    /// Must run after all entries are added, because it sorts tabInfoList by CharacterId ascending.
    /// </summary>
    public void Init(MainArchiveTab mainGroup)
    {
        archiveTab = mainGroup;
        tabInfoList.Sort(SortByTab);
    }


    /// <summary>
    /// Scans every group and returns true at the first entry in CanActivate state. An empty
    /// dictionary gives false.
    /// </summary>
    public bool IsHasCanActive()
    {
        foreach (KeyValuePair<int, List<ArchiveInfo>> pair in archiveDic)
        {
            List<ArchiveInfo> archivelIst = pair.Value;
            for (int j = 0; j < archivelIst.Count; j++)
            {
                ArchiveInfo archiveInfo = archivelIst[j];
                if (archiveInfo.ArchiveState == (int)ArchiveStatus.CanActivate)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Never returns 0. tabInfoList gets one entry per CharacterId, so equal keys do not occur
    /// there.
    /// </summary>
    private static int SortByTab(ArchiveInfo a, ArchiveInfo b)
    {
        if(a.CharacterId < b.CharacterId)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    //更新单个数据
    public void UpdateInfo(ArchiveInfo archiveInfo)
    {
        // State and progress are copied into existing objects rather than replaced. Both
        // tabInfoList and every group are searched, since a representative also sits in its group.
        // Unknown ids are ignored.
        int index = ArchiveMgr.FindArchiveIndex(tabInfoList, archiveInfo.ArchiveId);
        if (index != -1)
        {
            ArchiveInfo archive = tabInfoList[index];
            archive.ArchiveState = archiveInfo.ArchiveState;
            archive.Progress = archiveInfo.Progress;
        }

        foreach (KeyValuePair<int, List<ArchiveInfo>> pair in archiveDic)
        {
            List<ArchiveInfo> archivelIst = pair.Value;
            index = ArchiveMgr.FindArchiveIndex(archivelIst, archiveInfo.ArchiveId);
            if (index == -1)
            {
                continue;
            }
            ArchiveInfo archive = archivelIst[index];
            archive.ArchiveState = archiveInfo.ArchiveState;
            archive.Progress = archiveInfo.Progress;
        }
    }

    /// <summary>
    /// Static so ArchiveMgr can apply it to its flat list as well. An empty list gives false.
    /// </summary>
    public static bool CanAchieve(List<ArchiveInfo> archiveList)
    {
        for (int i = 0; i < archiveList.Count; i++)
        {
            ArchiveStatus state = (ArchiveStatus)archiveList[i].ArchiveState;
            if (state == ArchiveStatus.CanActivate)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否还有可激活的档案
    /// </summary>
    /// <returns></returns>
    public bool HasCanActiveArchive()
    {
        foreach (KeyValuePair<int, List<ArchiveInfo>> pair in archiveDic)
        {
            if (CanAchieve(pair.Value))
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Protocol handlers are attached in the constructor and removed in Destroy. The other lifecycle
/// overrides are empty.
/// </summary>
public class ArchiveMgr : GameSystem
{
    //是否有可以激活的档案
    private bool _hasCanActiveArchive;
    private int _curArchiveItem;
    private int _curSubtab;

    //有图鉴数据的系统只有力量 技能 武繁 技巧 挑产 系统 六种 每种放对应的数据  
    private MainArchive _forceArchive = new MainArchive();
    private MainArchive _skillArchive = new MainArchive();
    private MainArchive _otherArchive = new MainArchive();
    private MainArchive _controlArchive = new MainArchive();
    private MainArchive _poleArchive = new MainArchive();
    private MainArchive _monsterArchive = new MainArchive();

    /// <summary>
    /// Every received entry, sharing objects with the bucket lists, so a state written through this
    /// list is also seen by the tab views.
    /// </summary>
    private List<ArchiveInfo> _archiveInfoList = new List<ArchiveInfo>();

    public event Callback<int, ArchiveChangeType> SingleArchiveChangeEvent;
    public event Callback OnCanActiveArchiveChangeEvent;

    #region 属性

    public int CurArchiveItem
    {
        get { return _curArchiveItem; }
        set { _curArchiveItem = value; }
    }

    public int CurSubTab
    {
        get { return _curSubtab; }
        set { _curSubtab = value; }
    }

    /// <summary>
    /// The setter raises the event on every assignment, even when the value is unchanged, so every
    /// recompute notifies listeners.
    /// </summary>
    public bool HasCanActiveArchive
    {
        get { return _hasCanActiveArchive; }
        private set
        {
            _hasCanActiveArchive = value;
            if(OnCanActiveArchiveChangeEvent != null) OnCanActiveArchiveChangeEvent();
        }
    }

    #endregion

    public ArchiveMgr()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        Protocol protocol = network.Protocol;
        protocol.OnResArchiveInfosMessage += ResArchiveTnfos;
        protocol.OnResArchiveInfoMessage += ResArchiveInfo;
        protocol.OnResArchiveInfoChangeMessage += ResArchiveInfoChange;
        protocol.OnResOneKeyActivateArchiveMessage += ResOneKeyActivateArchiveInfo;
    }

    public override void Init()
    {
        
    }

    public override void OnLogin(bool isInit)
    {
        if(!isInit)
        {
            return;
        }
        
    }

    public override void OnStart(bool isInit)
    {
        
    }   

    public override void OnLogout()
    {
        
    }

    public override void Unit()
    {
        
    }

    public override void Save()
    {
        
    }

    public override void Destroy()
    {
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            Protocol protocol = network.Protocol;
            protocol.OnResArchiveInfosMessage -= ResArchiveTnfos;
            protocol.OnResArchiveInfoMessage -= ResArchiveInfo;
            protocol.OnResArchiveInfoChangeMessage -= ResArchiveInfoChange;
            protocol.OnResOneKeyActivateArchiveMessage -= ResOneKeyActivateArchiveInfo;
        }
    }

    #region 消息处理

    //处理消息
    private void ResArchiveTnfos(Message msg)
    {
        ResArchiveInfosMessage message = msg as ResArchiveInfosMessage;
        // This is a full refresh. Rebuild first, so the recompute sees the new entries, and then
        // mark the Archive system unlocked.
        InitArchiveInfos(message.GetArchiveInfoList());
        UpdateCanAchieveArchiveState();
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Archive, true);
    }

    private void ResArchiveInfo(Message msg)
    {
        ResArchiveInfoMessage message = msg as ResArchiveInfoMessage;
        ArchiveInfo info = message.ArchiveInfo;
        // Routes to a bucket by TabId, with unknown tabs going to Other as in InitMainArchiveList.
        // MainArchive.UpdateInfo only updates entries that already exist, so a new id in this
        // message is not added anywhere.
        MainArchive archive = GetArchiveMain((MainArchiveTab)info.TabId);
        archive.UpdateInfo(info);
        UpdateCanAchieveArchiveState();
        // The per-entry event is raised only when the new state is CanActivate.
        if (info.ArchiveState == (int)ArchiveStatus.CanActivate)
        {
            if (SingleArchiveChangeEvent != null) SingleArchiveChangeEvent(info.ArchiveId, ArchiveChangeType.CanActive);
        }
    }

    /// <summary>
    /// 初始化显示的界面 分页签
    /// </summary>
    /// <param name="infolist"></param>
    private void InitArchiveInfos(List<ArchiveInfo> infolist)
    {
        // All buckets and the flat list are cleared before re-adding, so a repeated message
        // replaces the data rather than merging it. Sorting happens afterwards in Init.
        _forceArchive.Clear();
        _skillArchive.Clear();
        _controlArchive.Clear();
        _otherArchive.Clear();
        _poleArchive.Clear();
        _monsterArchive.Clear();
        _archiveInfoList.Clear();
        int count = infolist.Count;
        for (int i = 0; i < count; i++)
        {
            InitMainArchiveList(infolist[i]);
        }
        _forceArchive.Init(MainArchiveTab.Force);
        _skillArchive.Init(MainArchiveTab.skill);
        _controlArchive.Init(MainArchiveTab.Control);
        _poleArchive.Init(MainArchiveTab.Pole);
        _otherArchive.Init(MainArchiveTab.Other);
        _monsterArchive.Init(MainArchiveTab.Monster);
    }

    private void InitMainArchiveList(ArchiveInfo archiveInfo)
    {
        MainArchiveTab tabId = (MainArchiveTab)archiveInfo.TabId;
        MainArchive archive = null;
        if (tabId == MainArchiveTab.Control)
        {
            archive = _controlArchive;
        }
        else if (tabId == MainArchiveTab.Force)
        {
            archive = _forceArchive;
        }
        else if (tabId == MainArchiveTab.Monster)
        {
            archive = _monsterArchive;
        }
        else if (tabId == MainArchiveTab.Pole)
        {
            archive = _poleArchive;
        }
        else if (tabId == MainArchiveTab.skill)
        {
            archive = _skillArchive;
        }
        else
        {
            archive = _otherArchive;
        }

        Dictionary<int, List<ArchiveInfo>> pairs = archive.archiveDic;
        int subGroup = archiveInfo.CharacterId;  //1对应成就 2对应图腾
        List<ArchiveInfo> archiveInfoList = null;
        // Example: A and B with CharacterId 1 and C with CharacterId 2 give archiveDic {1:[A,B],
        // 2:[C]} and tabInfoList [A,C]. A later entry with A's id in group 1 replaces A in the
        // group list.
        if (pairs.TryGetValue(subGroup, out archiveInfoList))
        {
            int index = FindArchiveIndex(archiveInfoList, archiveInfo.ArchiveId);
            if (index != -1)
            {
                archiveInfoList[index] = archiveInfo;
            }
            else
            {
                archiveInfoList.Add(archiveInfo);
            }

        }
        else
        {
            archiveInfoList = new List<ArchiveInfo>();
            archiveInfoList.Add(archiveInfo);
            pairs.Add(subGroup, archiveInfoList);
            archive.tabInfoList.Add(archiveInfo);
        }
        // The flat list is appended in every branch.
        _archiveInfoList.Add(archiveInfo);
    }

    public void UpdateInfo(ArchiveInfo archiveInfo)
    {
        // Updates only the flat list. The buckets see the change because they hold the same
        // objects.
        int index = FindArchiveIndex(_archiveInfoList, archiveInfo.ArchiveId);
        if (index != -1)
        {
            ArchiveInfo archive = _archiveInfoList[index];
            archive.ArchiveState = archiveInfo.ArchiveState;
            archive.Progress = archiveInfo.Progress;
        }
    }

    //激活
    private void ResArchiveInfoChange(Message msg)
    {
        ResArchiveChangeResultMessage message = msg as ResArchiveChangeResultMessage;
        // A nonzero result is logged in debug builds only, with no state change and no event.
        if (message.Result != 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("ResArchiveChangeResultMessage failed :{0}", message.Result));
            }
            return;
        }
        int archiveId = message.ArchiveId;
        int state = message.State;
        ArchiveInfo info = GetArchiveInfo(archiveId);
        // Writing to the shared object updates the bucket views too.
        info.ArchiveState = state;
        UpdateCanAchieveArchiveState();
        if (SingleArchiveChangeEvent != null) SingleArchiveChangeEvent(archiveId, ArchiveChangeType.Active);
    }

    private void ResOneKeyActivateArchiveInfo(Message msg)
    {
        ResOneKeyActivateArchiveMessage message = msg as ResOneKeyActivateArchiveMessage;
        if (message.Result != 0)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("ResArchiveChangeResultMessage failed :{0}", message.Result));
            }
            return;
        }
        List<ArchiveInfo> list = message.GetArchiveInfoList();
        // Each entry is updated and raises its own event. The can-activate state is recomputed
        // once after the loop.
        for(int i = 0; i < list.Count; i++)
        {
            ArchiveInfo info = list[i];
            UpdateInfo(info);
            if (SingleArchiveChangeEvent != null) SingleArchiveChangeEvent(info.ArchiveId, ArchiveChangeType.OneKeyActive);
        }
       
        UpdateCanAchieveArchiveState();
    }

    #endregion

    /// <summary>
    /// Linear search of the flat list. Returns the first match, or null after a debug warning.
    /// </summary>
    public ArchiveInfo GetArchiveInfo(int id)
    {
        for (int i = 0; i < _archiveInfoList.Count; i++)
        {
            ArchiveInfo info = _archiveInfoList[i];
            if (info.ArchiveId == id)
            {
                return info;
            }
        }
        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format(" GetArchiveInfo failed to get ArchiveInfo for:{0}", id));
        }
        return null;
    }

    private ActiveResult CanActive(int id)
    {
        // Checks run in this order: system lock, existence, then state. A state that is not
        // NotActivate, CanActivate or Active falls through to Success.
        if (!Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.Archive))
        {
            return ActiveResult.SystemLock;
        }
        ArchiveInfo info = GetArchiveInfo(id);
        if (info == null)
        {
            return ActiveResult.ArchiveNotExist;
        }

        ArchiveStatus state = (ArchiveStatus)info.ArchiveState;
        if (state == ArchiveStatus.NotActivate)
        {
            return ActiveResult.NotActive;
        }
        else if (state == ArchiveStatus.CanActivate)
        {
            return ActiveResult.Success;
        }
        else if (state == ArchiveStatus.Active)
        {
            return ActiveResult.AlreadyActive;
        }
        return ActiveResult.Success;
    }

    private ActiveResult CanActive()
    {
        if (!Singleton<GameManager>.Instance.SystemUnLockMgr.IsSystemUnlock(SystemType.Archive))
        {
            return ActiveResult.SystemLock;
        }

        // Succeeds when any entry in the flat list is in CanActivate state.
        if (!MainArchive.CanAchieve(_archiveInfoList))
        {
            return ActiveResult.NotActive;
        }

        return ActiveResult.Success;
    }

    public ActiveResult ReqChangeArchiveState(int id)
    {
        // The return value is the local check. Success only means the request was sent; the new
        // state arrives later in ResArchiveInfoChange.
        ActiveResult result = CanActive(id);
        if (result != ActiveResult.Success)
        {
            return result;
        }
        ReqArchiveChangeMessage message = new ReqArchiveChangeMessage();
        message.ArchiveId = id;
        Singleton<UnityNetWork>.Instance.SendMessage(message);

        return result;
    }

    public ActiveResult ReqOneKeyActiveArchive()
    {
        ActiveResult result = CanActive();
        if (result != ActiveResult.Success)
        {
            return result;
        }
        ReqOneKeyActivateArchiveMessage message = new ReqOneKeyActivateArchiveMessage();
        Singleton<UnityNetWork>.Instance.SendMessage(message);
        return result;
    }

    /// <summary>
    /// 更新是否可以激活档案状态
    /// </summary>
    private void UpdateCanAchieveArchiveState()
    {
        HasCanActiveArchive = MainArchive.CanAchieve(_archiveInfoList);
    }


    public static int SortArchive(ArchiveInfo a, ArchiveInfo b)
    {
        // Ascending by ArchiveId, so 3 sorts before 7.
        return a.ArchiveId.CompareTo(b.ArchiveId);
    }

    public static ArchiveConfig GetArchiveConfig(int id)
    {
        return Singleton<ConfigManager>.Instance.ArchiveConfig.GetConfigById(id);
    }

    public List<ArchiveInfo> GetMainArchiveInfoList(MainArchiveTab entranceType, int headTab)
    {
        MainArchive archive = GetArchiveMain(entranceType);
        List<ArchiveInfo> list = null;
        // When the group is missing, TryGetValue leaves list null, so null is returned.
        if (archive.archiveDic.TryGetValue(headTab, out list))
        {
            return list;
        }
        else
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("GetMainArchiveInfoList failed subGroup：{0}", headTab));
            }
        }
        return list;
    }

    public List<ArchiveInfo> GetMainArchiveInfoTabList(MainArchiveTab entranceType)
    {
        MainArchive archive = GetArchiveMain(entranceType);
        return archive.tabInfoList;
    }

    public MainArchive GetArchiveMain(MainArchiveTab entranceType)
    {
        // Uses the same mapping as InitMainArchiveList. Any other tab value returns the Other
        // bucket.
        if (entranceType == MainArchiveTab.Control)
        {
            return _controlArchive;
        }
        else if (entranceType == MainArchiveTab.Force)
        {
            return _forceArchive;
        }
        else if (entranceType == MainArchiveTab.Monster)
        {
            return _monsterArchive;
        }
        else if (entranceType == MainArchiveTab.Pole)
        {
            return _poleArchive;
        }
        else if (entranceType == MainArchiveTab.skill)
        {
            return _skillArchive;
        }
        else
        {
            return _otherArchive;
        }
    }

    public static int FindArchiveIndex(List<ArchiveInfo> list, int id)
    {
        // Linear scan that returns the first matching index, or -1 for an empty list or an absent
        // id.
        for (int i = 0; i < list.Count; i++)
        {
            ArchiveInfo info = list[i];
            if (info.ArchiveId == id)
            {
                return i;
            }
        }
        return -1;
    }
}
