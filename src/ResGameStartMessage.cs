/// <summary>
/// The server has sent the player; the game starts.
/// </summary>
public class ResGameStartMessage : Message
{
}
