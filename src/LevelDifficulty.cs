public enum LevelDifficulty
{
    Normal,
    Elite
}
