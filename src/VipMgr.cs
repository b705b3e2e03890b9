/*
 * Stores the VIP privileges and the claimed gift levels that the server sends, and raises an event
 * after each update. The constructor subscribes to the two reply messages and Destroy
 * unsubscribes. Each reply replaces the whole stored set, and OnLogout empties both.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the privileges the server grants for the player's VIP level.
/// </summary>
public class VipMgr : GameSystem
{
    /// <summary>
    /// Privileges keyed by privilege id.
    /// </summary>
    private Dictionary<int, PrivilegeInfo> _privilegeDic = new Dictionary<int, PrivilegeInfo>();
    /// <summary>
    /// VIP levels whose gift has been claimed.
    /// </summary>
    private List<int> _gettedGiftList = new List<int>();

    public event Callback OnVipPrivilegeChangeEvent;
    public event Callback OnVipGiftChangeEvent;

    public VipMgr()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResVipPrivilegeMessage += ResVipPrivilege;
        Singleton<UnityNetWork>.Instance.Protocol.OnResVipGiftInfoMessage += ResVipGiftInfo;
    }

    public int CurVipLv
    {
        get
        {
            return Singleton<GameManager>.Instance.MainPlayer.PlayerInfo.VipLevel;
        }
    }

    public override void Destroy()
    {
        // The network singleton may be null here, so it is checked before unsubscribing.
        UnityNetWork instance = Singleton<UnityNetWork>.Instance;
        if (instance != null)
        {
            instance.Protocol.OnResVipPrivilegeMessage -= ResVipPrivilege;
            instance.Protocol.OnResVipGiftInfoMessage -= ResVipGiftInfo;
        }
    }

    /// <summary>
    /// The VIP screen has no level gate: it opens at game start.
    /// </summary>
    public override void OnStart(bool isInit)
    {
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Vip, true, 0);
    }

    public override void OnLogout()
    {
        _privilegeDic.Clear();
        _gettedGiftList.Clear();
    }

    /// <summary>
    /// True when the gift of the VIP level has been claimed.
    /// </summary>
    public bool CheckVipGiftGetted(int vipLv)
    {
        return _gettedGiftList.Contains(vipLv);
    }

    /// <summary>
    /// Only sends the request. The claimed list changes only when a ResVipGiftInfo reply arrives.
    /// </summary>
    public void ReqGetVipReward(int vipLv)
    {
        ReqGetVipRewardMessage req = new ReqGetVipRewardMessage();
        req.VipLevel = vipLv;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }

    /// <summary>
    /// A privilege the server did not grant comes back closed (value 0), never null.
    /// </summary>
    public PrivilegeInfo GetVipInfo(PrivilegeID id)
    {
        PrivilegeInfo info = null;
        if (!_privilegeDic.TryGetValue((int)id, out info))
        {
            // The placeholder is stored, so repeated calls return the same instance until the next
            // privilege reply clears the dictionary.
            info = new PrivilegeInfo();
            info.Id = (int)id;
            _privilegeDic.Add(info.Id, info);
        }
        return info;
    }

    private void ResVipGiftInfo(Message msg)
    {
        ResVipGiftInfoMessage message = msg as ResVipGiftInfoMessage;
        // The whole list is replaced, not merged.
        _gettedGiftList.Clear();
        _gettedGiftList.AddRange(message.GettedList);
        if (OnVipGiftChangeEvent != null)
        {
            OnVipGiftChangeEvent();
        }
    }

    private void ResVipPrivilege(Message msg)
    {
        ResVipPrivilegeMessage resVipPrivilegeMessage = msg as ResVipPrivilegeMessage;
        _privilegeDic.Clear();
        List<PrivilegeInfo> privilegeList = resVipPrivilegeMessage.PrivilegeList;
        for (int i = 0; i < privilegeList.Count; i++)
        {
            PrivilegeInfo info = privilegeList[i];
            // The indexer is used rather than Add, so a repeated id keeps its last entry instead
            // of throwing.
            _privilegeDic[info.Id] = info;
        }
        if (OnVipPrivilegeChangeEvent != null)
        {
            OnVipPrivilegeChangeEvent();
        }
    }
}
