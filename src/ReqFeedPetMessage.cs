/// <summary>
/// Feeds the pet. FeedType: 0 free food, 1 paid food. FeedTimes: 1, 10, or -1 for all.
/// </summary>
public class ReqFeedPetMessage : Message
{
    public int FeedType { get; set; }
    public int FeedTimes { get; set; }
}
