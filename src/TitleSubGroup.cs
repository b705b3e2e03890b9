/// <summary>
/// Sub-system ids of SystemType.Title. Normal must be 0: the full title list unlocks sub-system 0
/// and wearing checks Normal.
/// </summary>
public enum TitleSubGroup
{
    Normal = 0,
    Festival = 1,
}
