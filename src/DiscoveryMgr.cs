/// <summary>
/// 探险: the team picked for the current discovery (up to three) and its config.
/// </summary>
public class DiscoveryMgr : GameSystem
{
    public const int MAX_CHARACTER_COUNT = 3;

    private DiscoveryInfo _curDiscoveryInfo = new DiscoveryInfo();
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
        GameManager.Instance.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;
    }

    public override void Destroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;
        }
    }

    public override void OnLogin(bool isInit)
    {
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
        if (gameMgr.MainPlayer.PlayerInfo.PlayerLevel >= GetDiscoverySetting().NeedPlayerLevel)
        {
            gameMgr.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Discovery, true);
        }
    }

    public void AddCharacter2Discovery(int charId)
    {
        if (_curDiscoveryInfo.DiscoveryCharacters.Contains(charId) || _curDiscoveryInfo.DiscoveryCharacters.Count >= MAX_CHARACTER_COUNT)
        {
            return;
        }
        _curDiscoveryInfo.DiscoveryCharacters.Add(charId);
    }

    public void DeleteDiscoveryCharacterById(int charId)
    {
        _curDiscoveryInfo.DiscoveryCharacters.Remove(charId);
    }
}
