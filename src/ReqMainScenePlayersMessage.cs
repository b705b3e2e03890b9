/// <summary>
/// Asks for the other players shown in the main scene.
/// </summary>
public class ReqMainScenePlayersMessage : Message
{
}
