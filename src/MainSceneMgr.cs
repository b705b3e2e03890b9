using System.Collections.Generic;

/// <summary>
/// The other players shown in the main scene, by player id, each with the character they show.
/// </summary>
public class MainSceneMgr : GameSystem
{
    private Dictionary<long, PlayerSyncInfo> _otherPlayerDict = new Dictionary<long, PlayerSyncInfo>();
    private List<SyncPlayer> _otherPlayerList = new List<SyncPlayer>();
    private bool _hasOtherPlayerInfos;

    public event Callback OtherPlayerInfoChangedEvent;

    public List<SyncPlayer> OtherPlayerList
    {
        get { return _otherPlayerList; }
    }

    public MainSceneMgr()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResMainScenePlayersMessage += ResMainScenePlayers;
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            unity.Protocol.OnResMainScenePlayersMessage -= ResMainScenePlayers;
        }
    }

    /// <summary>
    /// Null for a player not in the scene.
    /// </summary>
    public PlayerSyncInfo GetOtherPlayerInfoById(long playerId)
    {
        PlayerSyncInfo info;
        _otherPlayerDict.TryGetValue(playerId, out info);
        return info;
    }

    /// <summary>
    /// True when the other players are known; otherwise asks the server for them and returns
    /// false (OtherPlayerInfoChangedEvent is raised when they come).
    /// </summary>
    public bool GetOtherPlayerInfos()
    {
        if (!_hasOtherPlayerInfos)
        {
            Singleton<UnityNetWork>.Instance.SendMessage(new ReqMainScenePlayersMessage(), false);
        }
        return _hasOtherPlayerInfos;
    }

    public override void OnLogout()
    {
        _otherPlayerDict.Clear();
        _otherPlayerList.Clear();
        _hasOtherPlayerInfos = false;
    }

    private void ResMainScenePlayers(Message msg)
    {
        ResMainScenePlayersMessage res = msg as ResMainScenePlayersMessage;
        _otherPlayerDict.Clear();
        _otherPlayerList.Clear();
        foreach (PlayerSyncInfo info in res.Players)
        {
            List<CharacterSyncInfo> characters = info.GetCharacterSyncInfo();
            if (characters == null || characters.Count == 0)
            {
                continue;
            }
            SyncPlayer player = new SyncPlayer();
            player.player = info;
            player.character = characters[0];
            _otherPlayerDict[info.PlayerId] = info;
            _otherPlayerList.Add(player);
        }
        _hasOtherPlayerInfos = true;
        if (OtherPlayerInfoChangedEvent != null)
        {
            OtherPlayerInfoChangedEvent();
        }
    }
}
