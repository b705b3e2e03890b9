/*
 * One offered opponent's fighting characters; the method returns the property's list itself.
 */
using System.Collections.Generic;

public class ButterflyOpponentInfo
{
    public List<ArenaFightCharacterInfo> OppoCharacterInfos { get; set; }

    public List<ArenaFightCharacterInfo> GetOppoCharacterInfos()
    {
        return OppoCharacterInfos;
    }
}
