/// <summary>
/// Pairs an ability Id with its level.
/// </summary>
public class SoulAbilityInfo
{
    public int Id { get; set; }
    public int SoulAbilityLevel { get; set; }
}
