/// <summary>
/// Has no fields, so the message type alone is what it carries.
/// </summary>
public class ReqIchigoTrialGameOverMessage : Message
{
}
