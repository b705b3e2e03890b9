/// <summary>
/// Create player result, cast from ResCreatePlayerResultMessage.ErrId (0 is success).
/// </summary>
public enum CreatePlayerResult
{
    Success,
    ExistName,
    IllegalCharacter,
    UnknowError
}
