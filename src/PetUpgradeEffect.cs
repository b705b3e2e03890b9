/// <summary>
/// What a pet level brings. EffectId 1: attribute bonus TypeEffect; 2 and 3: soul ability
/// TypeEffect (a SoulAbilityConfig id).
/// </summary>
public class PetUpgradeEffect
{
    public int EffectId { get; set; }
    public int TypeEffect { get; set; }
}
