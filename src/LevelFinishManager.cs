/// <summary>
/// Ends a level: settlement after a finish, or giving up.
/// </summary>
public class LevelFinishManager : Singleton<LevelFinishManager>
{
    /// <summary>
    /// Gives up the running level; the battle ends without a result.
    /// </summary>
    public void CancelLevel()
    {
        Singleton<GameManager>.Instance.Battle.CancelBattle(BattleMgr.BattleQuitType.ForceQuit);
    }
}
