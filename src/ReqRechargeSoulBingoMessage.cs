/// <summary>
/// Has no fields; sending this type is the request.
/// </summary>
public class ReqRechargeSoulBingoMessage : Message
{
}
