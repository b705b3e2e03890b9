using System.Collections.Generic;

/// <summary>
/// Chat: the lines players sent (the chat screen shows them all, the main scene's chat preview
/// the ones it has not shown yet), and the player the next whisper goes to.
/// </summary>
public class ChatMgr : GameSystem
{
    private string _whisperPlayerName = string.Empty;
    private Queue<ChatInfo> _previewQueue = new Queue<ChatInfo>();

    private List<string> _chatLines = new List<string>();

    public event Callback OnPreviewChatEvent;
    public event Callback OnChatChangedEvent;

    public List<string> ChatLines
    {
        get { return _chatLines; }
    }

    public bool HasPreviewInfo
    {
        get
        {
            return _previewQueue.Count > 0;
        }
    }

    public ChatMgr()
    {
        Singleton<UnityNetWork>.Instance.Protocol.OnResChatMessage += ResChat;
    }

    public override void Destroy()
    {
        UnityNetWork unity = Singleton<UnityNetWork>.Instance;
        if (unity != null)
        {
            unity.Protocol.OnResChatMessage -= ResChat;
        }
    }

    /// <summary>
    /// Chat has no level gate: it is open from the game start.
    /// </summary>
    public override void OnStart(bool isInit)
    {
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Chat, true);
    }

    public override void OnLogout()
    {
        _previewQueue.Clear();
        _chatLines.Clear();
    }

    /// <summary>
    /// Sends a line to the server's players, or to the whisper player alone when one is chosen; it
    /// shows when the server passes it on.
    /// </summary>
    public void SendChat(string content)
    {
        ReqChatMessage req = new ReqChatMessage();
        req.Content = content;
        req.WhisperPlayerName = _whisperPlayerName;
        Singleton<UnityNetWork>.Instance.SendMessage(req);
    }

    public void SelectWhisperPlayer(string playerName)
    {
        _whisperPlayerName = playerName;
    }

    /// <summary>
    /// Takes the next line to preview; call only while HasPreviewInfo.
    /// </summary>
    public ChatInfo GetPreviewChatInfo()
    {
        return _previewQueue.Dequeue();
    }

    private void ResChat(Message msg)
    {
        ResChatMessage res = msg as ResChatMessage;
        ChatInfo info = new ChatInfo();
        info.playerName = res.PlayerName;
        info.content = res.PlayerName + ": " + res.Content;
        _previewQueue.Enqueue(info);
        _chatLines.Add(info.content);
        if (OnPreviewChatEvent != null)
        {
            OnPreviewChatEvent();
        }
        if (OnChatChangedEvent != null)
        {
            OnChatChangedEvent();
        }
    }
}
