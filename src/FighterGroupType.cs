/// <summary>
/// Which side a FighterGroup stands for: the player's own or the enemy.
/// </summary>
public enum FighterGroupType
{
    Self,
    Enemy,
}
