/// <summary>
/// 探险: the team picked for the current discovery (three), its config, and the discovery the
/// server keeps (sent out with ReqStartDiscovery).
/// </summary>
public class DiscoveryMgr : GameSystem
{
    /// <summary>
    /// AddCharacter2Discovery stops accepting characters at this count, and ReqStartDiscovery needs
    /// exactly this many.
    /// </summary>
    public const int MAX_CHARACTER_COUNT = 3;

    /// <summary>
    /// Replaced on the first login. Its lists are swapped for the server's by ResDiscoveryInfo.
    /// </summary>
    private DiscoveryInfo _curDiscoveryInfo = new DiscoveryInfo();
    /// <summary>
    /// Changed only by ResDiscoveryInfo. ReqStartDiscovery refuses while it is anything but None.
    /// </summary>
    private DiscoveryStatus _curDiscoveryStatus = DiscoveryStatus.None;

    public DiscoveryInfo CurDiscoveryInfo
    {
        get { return _curDiscoveryInfo; }
    }

    public DiscoveryStatus CurDiscoveryStatus
    {
        get { return _curDiscoveryStatus; }
    }

    /// <summary>
    /// The discovery's config: the first row.
    /// </summary>
    public DiscoveryConfig CurDiscoveryConfig
    {
        get { return ConfigManager.Instance.DiscoveryConfigs.GetConfigById(1); }
    }

    /// <summary>
    /// Seconds the discovery takes.
    /// </summary>
    public int DiscoveryConsumeTime
    {
        get { return CurDiscoveryConfig.ConsumeTime; }
    }

    public static DiscoverySetting GetDiscoverySetting()
    {
        // All discovery settings come from the single config entry with id 1.
        return Singleton<ConfigManager>.Instance.DiscoverySetting.GetConfigById(1);
    }

    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResDiscoveryInfoMessage += ResDiscoveryInfo;
        GameManager.Instance.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
    }

    public override void Destroy()
    {
        // Each singleton is null-checked before unsubscribing, so teardown still runs when one of
        // them is already gone.
        UnityNetWork network = Singleton<UnityNetWork>.Instance;
        if (network != null)
        {
            network.Protocol.OnResDiscoveryInfoMessage -= ResDiscoveryInfo;
        }
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
        }
    }

    public override void OnLogin(bool isInit)
    {
        // Only the first login resets the team and status; later logins keep what the server last
        // sent.
        if (!isInit)
        {
            return;
        }
        _curDiscoveryInfo = new DiscoveryInfo();
        _curDiscoveryStatus = DiscoveryStatus.None;
    }

    public override void OnStart(bool isInit)
    {
        UpdateOpenState();
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType type, int value)
    {
        if (type == PlayerAttributeType.Level)
        {
            UpdateOpenState();
        }
    }

    private void UpdateOpenState()
    {
        GameManager gameMgr = GameManager.Instance;
        // This only ever unlocks the system; a level below NeedPlayerLevel leaves the earlier
        // state unchanged.
        if (gameMgr.MainPlayer.PlayerInfo.PlayerLevel >= GetDiscoverySetting().NeedPlayerLevel)
        {
            gameMgr.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Discovery, true);
        }
    }

    public void AddCharacter2Discovery(int charId)
    {
        // Duplicates and extra picks are ignored without notice. For example, with [5, 7, 9]
        // picked, adding 2 does nothing.
        if (_curDiscoveryInfo.DiscoveryCharacters.Contains(charId) || _curDiscoveryInfo.DiscoveryCharacters.Count >= MAX_CHARACTER_COUNT)
        {
            return;
        }
        _curDiscoveryInfo.DiscoveryCharacters.Add(charId);
    }

    public void DeleteDiscoveryCharacterById(int charId)
    {
        // Removing an id that is not in the team changes nothing.
        _curDiscoveryInfo.DiscoveryCharacters.Remove(charId);
    }

    /// <summary>
    /// Sends the picked team out; false while a discovery is out or the team is not full.
    /// </summary>
    public bool ReqStartDiscovery()
    {
        // For example, a team of two returns false and sends nothing.
        if (_curDiscoveryStatus != DiscoveryStatus.None || _curDiscoveryInfo.DiscoveryCharacters.Count != MAX_CHARACTER_COUNT)
        {
            return false;
        }
        ReqStartDiscoveryMessage msg = new ReqStartDiscoveryMessage();
        // The message gets a copy, so later team edits do not change what was sent.
        msg.Characters = new System.Collections.Generic.List<int>(_curDiscoveryInfo.DiscoveryCharacters);
        Singleton<UnityNetWork>.Instance.SendMessage(msg);
        // True means only that the request went out; the status changes when the server's
        // discovery info arrives.
        return true;
    }

    private void ResDiscoveryInfo(Message message)
    {
        ResDiscoveryInfoMessage rs = message as ResDiscoveryInfoMessage;
        // The server's integer status is cast straight to DiscoveryStatus.
        _curDiscoveryStatus = (DiscoveryStatus)rs.Status;
        // The message's lists themselves become the current team and today's used characters,
        // replacing the local ones.
        _curDiscoveryInfo.DiscoveryCharacters = rs.Characters;
        _curDiscoveryInfo.TodayUsedCharacters = rs.TodayUsedCharacters;
    }
}
