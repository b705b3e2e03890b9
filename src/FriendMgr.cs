/*
 * Keeps local copies of the friends list and the blacklist in step with the server, and remembers
 * the last player whose info was viewed. Init hooks four protocol replies and Destroy unhooks
 * them. AddRelationshipPlayer only checks the local list and sends a request; the lists themselves
 * change only when ResAddRelationship or ResRemoveRelationship hears success, and each of those
 * then raises its event. A full list reply replaces both lists, and logout clears all local state.
 */
using System.Collections.Generic;

/// <summary>
/// 好友和黑名单
/// </summary>
public class FriendMgr : GameSystem
{
    /// <summary>
    /// 每个列表的人数上限
    /// </summary>
    public const int MAX_RELATIONSHIP_COUNT = 50;

    /// <summary>
    /// Raised after a full list reply has replaced both lists.
    /// </summary>
    public event Callback OnRelationshipListRefreshEvent;
    /// <summary>
    /// This event and the remove event below carry the list type and the server's result; they fire
    /// on failure as well as on success.
    /// </summary>
    public event Callback<RelationshipType, AddRelationshipResult> OnAddRelationshipEvent;
    public event Callback<RelationshipType, RemoveRelationshipResult> OnRemoveRelationshipEvent;

    /// <summary>
    /// Player ids only, each at most once per list; entries are added or removed only after the
    /// server confirms.
    /// </summary>
    private List<long> _friendsList = new List<long>();
    private List<long> _blackList = new List<long>();
    /// <summary>
    /// Null until a view reply arrives, and set back to null on logout.
    /// </summary>
    private PlayerSyncInfo _curViewPlayerInfo;

    /// <summary>
    /// 正在查看的玩家信息
    /// </summary>
    public PlayerSyncInfo CurViewPlayerInfo
    {
        get { return _curViewPlayerInfo; }
    }

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResRelationshipListMessage += ResRelationshipList;
        protocol.OnResAddRelationshipMessage += ResAddRelationship;
        protocol.OnResRemoveRelationshipMessage += ResRemoveRelationship;
        protocol.OnResViewPlayerInfoMessage += ResViewPlayerInfo;
    }

    public override void Destroy()
    {
        // With no network instance there is nothing to unsubscribe from, so the method returns
        // early.
        UnityNetWork net = Singleton<UnityNetWork>.Instance;
        if (net == null)
        {
            return;
        }
        Protocol protocol = net.Protocol;
        protocol.OnResRelationshipListMessage -= ResRelationshipList;
        protocol.OnResAddRelationshipMessage -= ResAddRelationship;
        protocol.OnResRemoveRelationshipMessage -= ResRemoveRelationship;
        protocol.OnResViewPlayerInfoMessage -= ResViewPlayerInfo;
    }

    public override void OnLogout()
    {
        // Both lists and the viewed player are dropped, so the next login starts empty until the
        // server's list reply arrives.
        _friendsList.Clear();
        _blackList.Clear();
        _curViewPlayerInfo = null;
    }

    public bool IsInRelationshipList(RelationshipType type, long playerId)
    {
        // A linear scan, but each list holds at most MAX_RELATIONSHIP_COUNT ids.
        return GetList(type).Contains(playerId);
    }

    /// <summary>
    /// Checks the list locally and, when there is room, asks the server; the list changes when
    /// the server confirms.
    /// </summary>
    public AddRelationshipResult AddRelationshipPlayer(RelationshipType type, long playerId)
    {
        List<long> list = GetList(type);
        // The duplicate check comes first, so an id already present reports AlreadyExist even when
        // the list is full. Success here only means the request was sent.
        if (list.Contains(playerId))
        {
            return AddRelationshipResult.AlreadyExist;
        }
        if (list.Count >= MAX_RELATIONSHIP_COUNT)
        {
            return AddRelationshipResult.ExceedMaxCount;
        }
        ReqAddRelationshipMessage msg = new ReqAddRelationshipMessage();
        msg.Type = (int)type;
        msg.PlayerId = playerId;
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
        return AddRelationshipResult.Success;
    }

    private List<long> GetList(RelationshipType type)
    {
        // Any type other than BlackList maps to the friends list.
        return type == RelationshipType.BlackList ? _blackList : _friendsList;
    }

    private void ResRelationshipList(Message msg)
    {
        ResRelationshipListMessage res = msg as ResRelationshipListMessage;
        _friendsList.Clear();
        // A null list in the reply leaves that local list empty.
        if (res.FriendsList != null)
        {
            _friendsList.AddRange(res.FriendsList);
        }
        _blackList.Clear();
        if (res.BlackList != null)
        {
            _blackList.AddRange(res.BlackList);
        }
        // The event fires only after both lists are replaced, so listeners never see one list new
        // and the other old.
        if (OnRelationshipListRefreshEvent != null)
        {
            OnRelationshipListRefreshEvent();
        }
    }

    /// <summary>
    /// A player is on one list at a time: blocking a friend removes the friend, and the other way
    /// round.
    /// </summary>
    private void ResAddRelationship(Message msg)
    {
        ResAddRelationshipMessage res = msg as ResAddRelationshipMessage;
        RelationshipType type = (RelationshipType)res.Type;
        AddRelationshipResult result = (AddRelationshipResult)res.Result;
        if (result == AddRelationshipResult.Success)
        {
            // Example: blocking player 7, who is a friend, first removes 7 from the friends list
            // and then adds 7 to the blacklist.
            RelationshipType otherType = type == RelationshipType.BlackList ? RelationshipType.FriendsList : RelationshipType.BlackList;
            GetList(otherType).Remove(res.PlayerId);
            List<long> list = GetList(type);
            // Guards against adding the id twice if the same success reply arrives again.
            if (!list.Contains(res.PlayerId))
            {
                list.Add(res.PlayerId);
            }
        }
        if (OnAddRelationshipEvent != null)
        {
            OnAddRelationshipEvent(type, result);
        }
    }

    private void ResRemoveRelationship(Message msg)
    {
        ResRemoveRelationshipMessage res = msg as ResRemoveRelationshipMessage;
        RelationshipType type = (RelationshipType)res.Type;
        RemoveRelationshipResult result = (RemoveRelationshipResult)res.Result;
        if (result == RemoveRelationshipResult.Success)
        {
            // Removing an id that is not in the list leaves the list unchanged.
            GetList(type).Remove(res.PlayerId);
        }
        if (OnRemoveRelationshipEvent != null)
        {
            OnRemoveRelationshipEvent(type, result);
        }
    }

    private void ResViewPlayerInfo(Message msg)
    {
        ResViewPlayerInfoMessage res = msg as ResViewPlayerInfoMessage;
        // Each reply overwrites the previous one, so only one viewed player is kept.
        _curViewPlayerInfo = res.PlayerInfo;
    }
}
