/// <summary>
/// Claims the reward for having updated all resources.
/// </summary>
public class ReqGetResourceUpdateRewardMessage : Message
{
}
