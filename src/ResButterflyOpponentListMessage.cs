/*
 * Same shape as ResArenaOpponentListMessage, but with ButterflyOpponentInfo entries.
 */
using System.Collections.Generic;

public class ResButterflyOpponentListMessage : Message
{
    public List<ButterflyOpponentInfo> OpponentList { get; set; }
}
