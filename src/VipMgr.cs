using System.Collections.Generic;

/// <summary>
/// Keeps the privileges the server grants for the player's VIP level.
/// </summary>
public class VipMgr : GameSystem
{
    private Dictionary<int, PrivilegeInfo> _privilegeDic = new Dictionary<int, PrivilegeInfo>();

    public event Callback OnVipPrivilegeChangeEvent;

    public VipMgr()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResVipPrivilegeMessage += ResVipPrivilege;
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
        UnityNetWork instance = Singleton<UnityNetWork>.Instance;
        if (instance != null)
        {
            instance.Protocol.OnResVipPrivilegeMessage -= ResVipPrivilege;
        }
    }

    public override void OnLogout()
    {
        _privilegeDic.Clear();
    }

    /// <summary>
    /// A privilege the server did not grant comes back closed (value 0), never null.
    /// </summary>
    public PrivilegeInfo GetVipInfo(PrivilegeID id)
    {
        PrivilegeInfo info = null;
        if (!_privilegeDic.TryGetValue((int)id, out info))
        {
            info = new PrivilegeInfo();
            info.Id = (int)id;
            _privilegeDic.Add(info.Id, info);
        }
        return info;
    }

    private void ResVipPrivilege(Message msg)
    {
        ResVipPrivilegeMessage resVipPrivilegeMessage = msg as ResVipPrivilegeMessage;
        _privilegeDic.Clear();
        List<PrivilegeInfo> privilegeList = resVipPrivilegeMessage.PrivilegeList;
        for (int i = 0; i < privilegeList.Count; i++)
        {
            PrivilegeInfo info = privilegeList[i];
            _privilegeDic[info.Id] = info;
        }
        if (OnVipPrivilegeChangeEvent != null)
        {
            OnVipPrivilegeChangeEvent();
        }
    }
}
