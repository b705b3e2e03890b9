using System.Collections.Generic;

/// <summary>
/// The assist character each battle system lends: its fight power counts into the line-up.
/// </summary>
public class AssistCharacterMgr : GameSystem
{
    private Dictionary<BattleSystemType, float> _assistFightPowerDict = new Dictionary<BattleSystemType, float>();
    private Dictionary<BattleSystemType, List<AssistCharacter>> _assistFightCharacterDict = new Dictionary<BattleSystemType, List<AssistCharacter>>();

    /// <summary>
    /// 0 when the system has no assist character.
    /// </summary>
    public float GetAssistFightCharacterPower(BattleSystemType systemType)
    {
        float power;
        _assistFightPowerDict.TryGetValue(systemType, out power);
        return power;
    }

    /// <summary>
    /// The characters the system lends to the fight; empty when it lends none.
    /// </summary>
    public List<AssistCharacter> GetAssistFightCharacterList(BattleSystemType systemType)
    {
        List<AssistCharacter> list;
        if (!_assistFightCharacterDict.TryGetValue(systemType, out list))
        {
            list = new List<AssistCharacter>();
            _assistFightCharacterDict.Add(systemType, list);
        }
        return list;
    }

    public override void OnLogout()
    {
        _assistFightPowerDict.Clear();
        _assistFightCharacterDict.Clear();
    }
}
