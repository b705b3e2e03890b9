/// <summary>
/// Battle-only attributes of an actor that buffs raise and lower. Ratios start at 1, additions at 0.
/// </summary>
public class BattleAttributes
{
    public float passiveSkillDelayOffset;
    public float mpCostRatio = 1;
    public float mpRecoverSpeed;
    public float mpHitRecover;
    public float mpHurtRecover;
    public float spCostRatio = 1;
    public float spRecoverSpeedPct;
    public float tenacity;
    public float finalDamagePct;
    public float critDamagePct;
    public float hpRecoverEnhancement;
    public float finalMitigationPct;
}
