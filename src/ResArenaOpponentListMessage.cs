/*
 * Holds only OpponentList, a list of ArenaOpponentInfo entries.
 */
using System.Collections.Generic;

public class ResArenaOpponentListMessage : Message
{
    public List<ArenaOpponentInfo> OpponentList { get; set; }
}
