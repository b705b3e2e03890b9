/// <summary>
/// Warriors (无双): holds the opponent the server last sent and passes on the super star teams.
/// </summary>
public class WarriorsMgr : GameSystem
{
    /// <summary>
    /// (true when the info answers a request for a new opponent)
    /// </summary>
    public event Callback<bool> OpponentInfoReceivedEvent;
    /// <summary>
    /// Raised with the super star info of each super star reply; nothing is stored.
    /// </summary>
    public event Callback<PeerlessSuperStar> InitSuperStarTeam;

    /// <summary>
    /// The last opponent from the server. It is null before any reply and after an initial login.
    /// </summary>
    private TopArenaOpponentInfo _opponentInfo;

    public override void Init()
    {
        Protocol protocol = Singleton<UnityNetWork>.Instance.Protocol;
        protocol.OnResWarriorsOpponentMessage += ResWarriorsOpponent;
        protocol.OnResWarriorsSuperStarMessage += ResWarriorsSuperStar;
    }

    public override void OnLogin(bool isInit)
    {
        // Only an initial login clears the opponent; a login with isInit false keeps it.
        if (isInit == false)
            return;
        _opponentInfo = null;
    }

    public override void Destroy()
    {
        // The network singleton may be null here, so it is checked before unsubscribing.
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            Protocol protocol = unity.Protocol;
            protocol.OnResWarriorsOpponentMessage -= ResWarriorsOpponent;
            protocol.OnResWarriorsSuperStarMessage -= ResWarriorsSuperStar;
        }
    }

    /// <summary>
    /// Reads the row with ConfigID 1. The result is null if that row is missing, with a warning in
    /// debug builds.
    /// </summary>
    public static WarriorsSetting GetWarriorsSetting()
    {
        return Singleton<ConfigManager>.Instance.WarriorsSetting.GetConfigById(1);
    }

    public bool HasOpponent
    {
        get { return _opponentInfo != null; }
    }

    public TopArenaOpponentInfo OpponentInfo
    {
        get { return _opponentInfo; }
    }

    private void ResWarriorsOpponent(Message msg)
    {
        ResWarriorsOpponentMessage message = msg as ResWarriorsOpponentMessage;
        // Replaced before the event fires, so handlers read the new OpponentInfo.
        _opponentInfo = message.OpponentInfo;
        if (OpponentInfoReceivedEvent != null)
            OpponentInfoReceivedEvent(message.IsRequestOpponent);
    }

    private void ResWarriorsSuperStar(Message msg)
    {
        ResWarriorsSuperStarMessage message = msg as ResWarriorsSuperStarMessage;
        if (InitSuperStarTeam != null)
            InitSuperStarTeam(message.SuperStarInfo);
    }
}
