/// <summary>
/// Has no fields; the message type itself is the whole request.
/// </summary>
public class ReqRechargeRankListMessage : Message
{
}
