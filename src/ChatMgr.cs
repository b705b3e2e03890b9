/// <summary>
/// Chat: the player the next whisper goes to.
/// </summary>
public class ChatMgr : GameSystem
{
    private string _whisperPlayerName = string.Empty;

    public void SelectWhisperPlayer(string playerName)
    {
        _whisperPlayerName = playerName;
    }
}
