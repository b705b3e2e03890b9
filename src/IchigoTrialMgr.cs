/// <summary>
/// The trial battle mode: the player's trial HP (out of the trial's maximum, as the server tells
/// it), and ending a trial battle through the server.
/// </summary>
public class IchigoTrialMgr : GameSystem
{
    private float _playerHp;

    public event Callback OnRecieveHpChangedEvent;

    public float PlayerHp
    {
        get { return _playerHp; }
        set
        {
            _playerHp = value;
            if (OnRecieveHpChangedEvent != null)
            {
                OnRecieveHpChangedEvent();
            }
        }
    }

    public void ReqPauseGameOver()
    {
        Singleton<UnityNetWork>.Instance.SendMessage(new ReqIchigoTrialGameOverMessage());
    }
}
