using System.Collections.Generic;

/// <summary>
/// The other players of the server shown in the main scene (the whole list, sent again when it
/// changes).
/// </summary>
public class ResMainScenePlayersMessage : Message
{
    public List<PlayerSyncInfo> Players { get; set; }
}
