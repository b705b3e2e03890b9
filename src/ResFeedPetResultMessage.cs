/// <summary>
/// Reply to ReqFeedPetMessage; FeedResult above 0 means the feed failed.
/// </summary>
public class ResFeedPetResultMessage : Message
{
    public int FeedResult { get; set; }
}
