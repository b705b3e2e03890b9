/// <summary>
/// Value of a stacking buff at one level: baseValue for the first stack, plus increment for each
/// further stack, up to maxOverlayCount stacks.
/// </summary>
public struct BuffValue
{
    public float baseValue;
    public float increment;
    public int maxOverlayCount;

    public BuffValue(float baseValue, float increment, int maxOverlayCount)
    {
        this.baseValue = baseValue;
        this.increment = increment;
        this.maxOverlayCount = maxOverlayCount;
    }
}
