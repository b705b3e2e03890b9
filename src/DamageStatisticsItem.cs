using UnityEngine;

/// <summary>
/// One row of the damage panel: a fighter's damage and its share of the side's, how long it
/// lived and how hurt it came out; or a side's aura (soul press) damage.
/// </summary>
public class DamageStatisticsItem : MonoBehaviour
{
    /// <summary>The aura standings' texts, in SoulPressState's order.</summary>
    private const int SOUL_PRESS_STATE_TEXT = 101776;

    public UILabel labelName;
    public UILabel labelDamage;
    public UILabel labelLiveTime;
    public UILabel labelInjury;

    public void SetCharacterInfo(DamageStatisticsPanel.DamageInfo info, float groupDamage, bool isWin)
    {
        // A slot no fighter filled stays hidden.
        gameObject.SetActive(info.charId != 0);
        if (info.charId == 0)
        {
            return;
        }
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(info.charId);
        labelName.text = LanUtil.GetLanStr(config.Name);
        SetDamage(info.damage, groupDamage);
        // A survivor lived the whole fight.
        float liveTime = info.isLive ? Singleton<BattleStatisticsManager>.Instance.ElaspedTime : info.liveTime;
        labelLiveTime.text = Mathf.RoundToInt(liveTime) + "s";
        labelInjury.text = LanUtil.GetLanStr(info.injuryDescription);
    }

    /// <summary>
    /// The aura's row: how it stands against the other side's, and its damage; an aura has no time
    /// alive or injury.
    /// </summary>
    public void SetCharacterInfo(DamageStatisticsPanel.SoulPressDamageInfo info, float groupDamage)
    {
        labelName.text = LanUtil.GetLanStr(SOUL_PRESS_STATE_TEXT + (int)info.state);
        SetDamage(info.damage, groupDamage);
        labelLiveTime.gameObject.SetActive(false);
        labelInjury.gameObject.SetActive(false);
    }

    private void SetDamage(float damage, float groupDamage)
    {
        int percent = groupDamage > 0 ? Mathf.RoundToInt(damage / groupDamage * 100) : 0;
        labelDamage.text = Mathf.RoundToInt(damage) + " (" + percent + "%)";
    }
}
