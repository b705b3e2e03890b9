/// <summary>
/// A BengYu bonus tier: Percent applies from StarNum total stars on.
/// </summary>
public class PercentageInfo
{
    public int StarNum { get; set; }
    public int Percent { get; set; }
}
