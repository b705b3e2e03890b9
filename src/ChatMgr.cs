using System.Collections.Generic;

/// <summary>
/// Chat: the player the next whisper goes to, and the lines players sent that the main scene's
/// chat preview has not shown yet.
/// </summary>
public class ChatMgr : GameSystem
{
    private string _whisperPlayerName = string.Empty;
    private Queue<ChatInfo> _previewQueue = new Queue<ChatInfo>();

    public event Callback OnPreviewChatEvent;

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
        if (OnPreviewChatEvent != null)
        {
            OnPreviewChatEvent();
        }
    }
}
