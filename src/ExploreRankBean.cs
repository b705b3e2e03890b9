/// <summary>
/// One row of the explore rank: the player and how many explore levels they have finished.
/// </summary>
public class ExploreRankBean
{
    public long PlayerId { get; set; }
    public string PlayerName { get; set; }
    public int FinishCount { get; set; }
}
