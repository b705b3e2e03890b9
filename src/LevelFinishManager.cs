/// <summary>
/// Ends a level: a fight whose time runs out is lost; settlement after a finish, or giving up. A system with a result screen of its
/// own (destiny, escort, explore) shows it; for the others this shows the damage panel and the
/// buttons that lead out.
/// </summary>
public class LevelFinishManager : Singleton<LevelFinishManager>
{
    public bool isShowSettlement = true;
    public OpenClosePanel damagePanel;
    public ButtonAreaPanel buttonAreaPanel;

    public bool IsShowSettlement
    {
        get { return isShowSettlement; }
    }

    protected override void Awake()
    {
        base.Awake();
        Singleton<GameManager>.Instance.Battle.OnBattleFinishedEvent += OnBattleFinished;
        Singleton<BattleStatisticsManager>.Instance.TimeOutEvent += OnTimeOut;
    }

    private void OnTimeOut()
    {
        Singleton<LevelManager>.Instance.FinishLevel(false);
    }

    protected override void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.Battle.OnBattleFinishedEvent -= OnBattleFinished;
        }
        BattleStatisticsManager statistics = Singleton<BattleStatisticsManager>.Instance;
        if (statistics != null)
        {
            statistics.TimeOutEvent -= OnTimeOut;
        }
        base.OnDestroy();
    }

    private void OnBattleFinished(bool isSuccess)
    {
        BattleSystemType type = Singleton<GameManager>.Instance.Battle.CurBattleSystemType;
        if (!isShowSettlement || type == BattleSystemType.Destiny || type == BattleSystemType.Escort || type == BattleSystemType.Explore)
        {
            return;
        }
        damagePanel.OpenPanel();
        buttonAreaPanel.SetButtons(!isSuccess, isSuccess, BattleMgr.GetSystemType(type));
        buttonAreaPanel.OpenClosePanel.OpenPanel();
    }

    /// <summary>
    /// Gives up the running level; the battle ends without a result.
    /// </summary>
    public void CancelLevel()
    {
        Singleton<GameManager>.Instance.Battle.CancelBattle(BattleMgr.BattleQuitType.ForceQuit);
    }
}
