/// <summary>
/// Reply to ReqExploreChangeActorMessage; IsSuccess 0 means the team was accepted.
/// </summary>
public class ResExploreChangeActorMessage : Message
{
    public int IsSuccess { get; set; }
}
