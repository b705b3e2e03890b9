using System.Collections.Generic;

/// <summary>
/// The discovery being prepared: its team and the characters already sent today.
/// </summary>
public class DiscoveryInfo
{
    public List<int> DiscoveryCharacters { get; set; }
    public List<int> TodayUsedCharacters { get; set; }

    public DiscoveryInfo()
    {
        DiscoveryCharacters = new List<int>();
        TodayUsedCharacters = new List<int>();
    }

    public List<int> GetDiscoveryCharacters()
    {
        return DiscoveryCharacters;
    }

    public List<int> GetDiscoveryTodayUsedCharacters()
    {
        return TodayUsedCharacters;
    }
}
