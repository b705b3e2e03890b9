/// <summary>
/// Reply to ReqSkipUpLevelMessage; Result is an ExploreMgr.ExploreSkipResult value.
/// </summary>
public class ResSkipUpLevelMessage : Message
{
    public int Result { get; set; }
}
