using System.Collections.Generic;

/// <summary>
/// The assist character each battle system lends: its fight power counts into the line-up.
/// </summary>
public class AssistCharacterMgr : GameSystem
{
    private Dictionary<BattleSystemType, float> _assistFightPowerDict = new Dictionary<BattleSystemType, float>();

    /// <summary>
    /// 0 when the system has no assist character.
    /// </summary>
    public float GetAssistFightCharacterPower(BattleSystemType systemType)
    {
        float power;
        _assistFightPowerDict.TryGetValue(systemType, out power);
        return power;
    }

    public override void OnLogout()
    {
        _assistFightPowerDict.Clear();
    }
}
