/// <summary>
/// Errors a system reports: passed on to the screens of that system.
/// </summary>
public class ErrorMgr : GameSystem
{
    public event Callback<SystemType, int, int> OnErrorEvent;
}
