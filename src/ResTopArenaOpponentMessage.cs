/// <summary>
/// IsRequestOpponent is true when this answers a request for a new opponent. OpponentInfo is null
/// when there is none.
/// </summary>
public class ResTopArenaOpponentMessage : Message
{
    public bool IsRequestOpponent { get; set; }

    public TopArenaOpponentInfo OpponentInfo { get; set; }
}
