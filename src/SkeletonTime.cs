/// <summary>
/// Plain data holder for two floats, time and timeSuddenPct, which start at zero.
/// </summary>
public class SkeletonTime
{
    public float time;
    public float timeSuddenPct;

    public SkeletonTime()
    {
    }
}
