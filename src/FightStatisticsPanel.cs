using UnityEngine;

/// <summary>
/// The fight's live numbers on the battle screen: the time left, the combo and the kills, as
/// BattleStatisticsManager counts them.
/// </summary>
public class FightStatisticsPanel : MonoBehaviour
{
    public UILabel countDownLabel;
    public UILabel comboLabel;
    public UILabel killLabel;

    private void Start()
    {
        BattleStatisticsManager statistics = Singleton<BattleStatisticsManager>.Instance;
        statistics.CountDownEvent += OnCountDown;
        statistics.ComboHitChangedEvent += OnComboHitChanged;
        statistics.KillCountChangedEvent += OnKillCountChanged;
        OnCountDown(statistics.CountDownTime);
        // The fight starts with no combo and no kill.
        OnComboHitChanged(0);
        OnKillCountChanged(statistics.KillCount);
    }

    private void OnDestroy()
    {
        BattleStatisticsManager statistics = Singleton<BattleStatisticsManager>.Instance;
        if (statistics != null)
        {
            statistics.CountDownEvent -= OnCountDown;
            statistics.ComboHitChangedEvent -= OnComboHitChanged;
            statistics.KillCountChangedEvent -= OnKillCountChanged;
        }
    }

    private void OnCountDown(float time)
    {
        countDownLabel.text = Mathf.CeilToInt(time).ToString();
    }

    private void OnComboHitChanged(int count)
    {
        comboLabel.text = count.ToString();
    }

    private void OnKillCountChanged(int count)
    {
        killLabel.text = count.ToString();
    }
}
