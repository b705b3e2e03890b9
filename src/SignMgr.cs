/// <summary>
/// The daily sign-in of this month, as the server keeps it.
/// </summary>
public class SignMgr : GameSystem
{
    /// <summary>
    /// Starts at 1 and, unlike the other two fields, is not reset on logout; it changes only when a
    /// sign-info reply arrives.
    /// </summary>
    private int _month = 1;
    private int _signedDays;
    private bool _isSignedToday;

    /// <summary>
    /// Raised with true when the change is a sign-in just made.
    /// </summary>
    public event Callback<bool> OnSignInfoChangeEvent;

    public override void Init()
    {
        // The handler is added in Init and removed in Destroy, which first checks whether the
        // network singleton has already been destroyed.
        Singleton<UnityNetWork>.Instance.Protocol.OnResSignInfoMessage += ResSignInfo;
    }

    public override void Destroy()
    {
        UnityNetWork net = Singleton<UnityNetWork>.Instance;
        if (net != null)
        {
            net.Protocol.OnResSignInfoMessage -= ResSignInfo;
        }
    }

    public override void OnLogout()
    {
        _signedDays = 0;
        _isSignedToday = false;
    }

    public int Month
    {
        get { return _month; }
    }

    public int SignedDays
    {
        get { return _signedDays; }
    }

    public bool IsSignedToday
    {
        get { return _isSignedToday; }
    }

    public void ReqSign()
    {
        // The local flag changes only when the server's reply arrives, so this guard does not stop
        // a request sent before that reply.
        if (_isSignedToday)
        {
            return;
        }
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqSignMessage());
    }

    private void ResSignInfo(Message msg)
    {
        ResSignInfoMessage message = msg as ResSignInfoMessage;
        _month = message.Month;
        _signedDays = message.SignedDays;
        _isSignedToday = message.IsSignedToday;
        // Every reply also marks the sign system as unlocked.
        Singleton<GameManager>.Instance.SystemUnLockMgr.UpdateSystemUnlockState(SystemType.Sign, true, 0);
        if (OnSignInfoChangeEvent != null)
        {
            // An IsSign of exactly 1 is passed as true; any other value is passed as false.
            OnSignInfoChangeEvent(message.IsSign == 1);
        }
    }
}
