/// <summary>
/// Numbered from 1 to match the last digit of a difficult id.
/// </summary>
public enum LevelDifficulty
{
    Normal = 1,
    Elite = 2
}
