/// <summary>
/// One chat line: who sent it and what it says.
/// </summary>
public class ChatInfo
{
    public string playerName;
    public string content;
}
