/// <summary>
/// Ranked arena: holds the opponent the server last sent.
/// </summary>
public class TopArenaMgr : GameSystem
{
    /// <summary>
    /// (true when the info answers a request for a new opponent)
    /// </summary>
    public event Callback<bool> OpponentInfoReceivedEvent;

    /// <summary>
    /// Null until the first opponent message arrives, and cleared again on an initial login.
    /// </summary>
    private TopArenaOpponentInfo _opponentInfo;

    /// <summary>
    /// The handler is added here and removed in Destroy. Destroy checks the network instance for
    /// null before unsubscribing.
    /// </summary>
    public override void Init()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResTopArenaOpponentMessage += ResTopArenaOpponent;
    }

    public override void OnLogin(bool isInit)
    {
        // A login with isInit false keeps the last opponent received.
        if (isInit == false)
            return;
        _opponentInfo = null;
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            unity.Protocol.OnResTopArenaOpponentMessage -= ResTopArenaOpponent;
        }
    }

    public static TopArenaSetting GetTopArenaSetting()
    {
        // Only row id 1 of the settings table is ever read.
        return Singleton<ConfigManager>.Instance.TopArenaSetting.GetConfigById(1);
    }

    public bool HasOpponent
    {
        get { return _opponentInfo != null; }
    }

    public TopArenaOpponentInfo OpponentInfo
    {
        get { return _opponentInfo; }
    }

    private void ResTopArenaOpponent(Message msg)
    {
        ResTopArenaOpponentMessage message = msg as ResTopArenaOpponentMessage;
        // The opponent is stored before the event fires, so listeners that read OpponentInfo or
        // HasOpponent already see the new value.
        _opponentInfo = message.OpponentInfo;
        if (OpponentInfoReceivedEvent != null)
            OpponentInfoReceivedEvent(message.IsRequestOpponent);
    }
}
