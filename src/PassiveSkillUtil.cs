using UnityEngine;

/// <summary>
/// Trigger conditions shared by the passive skills.
/// </summary>
public class PassiveSkillUtil
{
    /// <summary>
    /// Rolls the per-level chance; levels past the table use the last entry.
    /// </summary>
    public static bool IsTriggered(float[] chance, int level)
    {
        if (chance == null || chance.Length == 0)
        {
            return false;
        }
        return Random.value < chance[Mathf.Min(level, chance.Length) - 1];
    }

    /// <summary>
    /// True when the attack's current hit comes from a skill, and for a slot above 0 from the skill
    /// in that slot.
    /// </summary>
    public static bool IsSkillHit(ActorAttackState attack, int skillSlot)
    {
        int skillId = attack.CurHitSkillId;
        if (skillId == 0)
        {
            return false;
        }
        if (skillSlot <= 0)
        {
            return true;
        }

        var skillList = attack.SkillList;
        for (int i = 0; i < skillList.Count; ++i)
        {
            if (skillList[i].Id == skillId)
            {
                return skillList[i].Slot == skillSlot;
            }
        }
        return false;
    }
}
