/// <summary>
/// Character speciality; the sheet codes 1 to 4 map to Power, Skill, Control and Extreme.
/// </summary>
public enum CharacterSpecialType
{
    None = 0,
    Power = 1,
    Skill = 2,
    Control = 3,
    Extreme = 4,
}
