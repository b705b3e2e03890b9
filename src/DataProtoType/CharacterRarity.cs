namespace DataProtoType
{
    /// <summary>
    /// 角色稀有度, numbered by the character's starting growth level (star), so higher is rarer.
    /// </summary>
    public enum CharacterRarity
    {
        CharacterRarity_N = 1,
        CharacterRarity_R = 2,
        CharacterRarity_SR = 3,
        CharacterRarity_SSR = 4,
    }
}
