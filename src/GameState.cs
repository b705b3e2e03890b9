/// <summary>
/// 游戏状态: before the game starts, in the game (the main level), in a battle.
/// </summary>
public enum GameState
{
    None,
    Start,
    Battle,
}
