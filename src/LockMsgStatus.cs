/// <summary>
/// Lock while a request waits for its reply, Unlock when the reply has come.
/// </summary>
public enum LockMsgStatus
{
    Lock,
    Unlock
}
