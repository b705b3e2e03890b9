/// <summary>
/// The trial battle mode: ends a trial battle through the server.
/// </summary>
public class IchigoTrialMgr : GameSystem
{
    public void ReqPauseGameOver()
    {
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqIchigoTrialGameOverMessage());
    }
}
