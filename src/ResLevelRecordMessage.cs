using System.Collections.Generic;

/// <summary>
/// The story levels the player has finished, as difficulty ids.
/// </summary>
public class ResLevelRecordMessage : Message
{
    public List<int> FinishedLevelList { get; set; }

    public List<int> GetFinishedLevelList()
    {
        return FinishedLevelList;
    }
}
