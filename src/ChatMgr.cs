using System.Collections.Generic;

/// <summary>
/// Chat: the lines said, and the player the next whisper goes to.
/// </summary>
public class ChatMgr : GameSystem
{
    private string _whisperPlayerName = string.Empty;
    private List<string> _chatLines = new List<string>();

    public event Callback OnChatChangedEvent;

    public List<string> ChatLines
    {
        get { return _chatLines; }
    }

    public void SendChat(string content)
    {
        _chatLines.Add(content);
        if (OnChatChangedEvent != null)
        {
            OnChatChangedEvent();
        }
    }

    public void SelectWhisperPlayer(string playerName)
    {
        _whisperPlayerName = playerName;
    }
}
