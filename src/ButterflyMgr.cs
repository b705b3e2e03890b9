/*
 * Keeps the opponents from the server's latest opponent-list message and raises
 * OnButterflyInfoChangedEvent with OpponentList after each one. The message handler is hooked in
 * Init and unhooked in Destroy, the latter only while the network singleton still exists.
 */
using System.Collections.Generic;

/// <summary>
/// Butterfly battles: holds the opponents the server last offered.
/// </summary>
public class ButterflyMgr : GameSystem
{
    public enum ButterflyInfoType
    {
        OpponentList,
    }

    public event Callback<ButterflyInfoType> OnButterflyInfoChangedEvent;

    private List<ButterflyOpponentInfo> _curOpponentList = new List<ButterflyOpponentInfo>();

    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResButterflyOpponentListMessage += ResButterflyOpponentList;
    }

    public override void OnLogin(bool isInit)
    {
        // Later logins keep the list; only a first login clears it.
        if (isInit == false)
            return;
        _curOpponentList.Clear();
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            unity.Protocol.OnResButterflyOpponentListMessage -= ResButterflyOpponentList;
        }
    }

    /// <summary>
    /// Always reads the setting row with id 1.
    /// </summary>
    public static ButterflySetting ButterflySetting
    {
        get { return Singleton<ConfigManager>.Instance.ButterflySetting.GetConfigById(1); }
    }

    public List<ButterflyOpponentInfo> CurOpponentList
    {
        get { return _curOpponentList; }
    }

    private void ResButterflyOpponentList(Message msg)
    {
        ResButterflyOpponentListMessage message = msg as ResButterflyOpponentListMessage;
        // The list is replaced, not merged, and the same list object is kept, so references taken
        // from CurOpponentList stay valid.
        _curOpponentList.Clear();
        _curOpponentList.AddRange(message.OpponentList);
        if (OnButterflyInfoChangedEvent != null)
            OnButterflyInfoChangedEvent(ButterflyInfoType.OpponentList);
    }
}
