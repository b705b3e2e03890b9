/// <summary>
/// 角色附加属性(能量和体力的消耗与恢复)
/// </summary>
public class CharacterAttributesExtras
{
    /// <summary>
    /// Plain additive values. This class never converts, clamps or folds them into anything, even
    /// the Pct ones.
    /// </summary>
    public float mpCostRatio;
    public float mpRecoverSpeed;
    public float mpHitRecover;
    public float mpHurtRecover;
    public float spDashCostPct;
    public float spDefenceCostPct;
    public float spRecoverSpeedPct;

    public void Clear()
    {
        mpCostRatio = 0;
        mpRecoverSpeed = 0;
        mpHitRecover = 0;
        mpHurtRecover = 0;
        spDashCostPct = 0;
        spDefenceCostPct = 0;
        spRecoverSpeedPct = 0;
    }

    /// <summary>
    /// Adds field by field, so bonuses from several sources stack linearly.
    /// </summary>
    public void Add(CharacterAttributesExtras extras)
    {
        mpCostRatio += extras.mpCostRatio;
        mpRecoverSpeed += extras.mpRecoverSpeed;
        mpHitRecover += extras.mpHitRecover;
        mpHurtRecover += extras.mpHurtRecover;
        spDashCostPct += extras.spDashCostPct;
        spDefenceCostPct += extras.spDefenceCostPct;
        spRecoverSpeedPct += extras.spRecoverSpeedPct;
    }
}
