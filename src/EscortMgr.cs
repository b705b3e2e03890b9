using System.Collections.Generic;

/// <summary>
/// 穿越断界系统管理器. Tells the escort's result screen how its fight ended and what the robbery
/// gave.
/// </summary>
public class EscortMgr : GameSystem
{
    private bool _isBattleSuccess;
    private List<RewardItem> _robReward = new List<RewardItem>();

    public event Callback<bool> EscortBattleFinishedEvent;

    public bool IsBattleSuccess
    {
        get { return _isBattleSuccess; }
    }

    /// <summary>
    /// What the last robbery fight gave.
    /// </summary>
    public List<RewardItem> RobReward
    {
        get { return _robReward; }
    }

    public static ThroughBoundedSetting GetThroughBoundedSetting()
    {
        // All escort settings come from the single config entry with id 1.
        return Singleton<ConfigManager>.Instance.ThroughBoundedSetting.GetConfigById(1);
    }

    public override void Init()
    {
        Singleton<GameManager>.Instance.Battle.OnBattleFinishedEvent += OnBattleFinished;
    }

    private void OnBattleFinished(bool isSuccess)
    {
        if (Singleton<GameManager>.Instance.Battle.CurBattleSystemType != BattleSystemType.Escort)
        {
            return;
        }
        _isBattleSuccess = isSuccess;
        if (EscortBattleFinishedEvent != null)
        {
            EscortBattleFinishedEvent(isSuccess);
        }
    }
}
