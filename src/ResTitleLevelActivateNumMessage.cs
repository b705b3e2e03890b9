/*
 * Carries TitleLevelInfo entries; GetActivateTitleList returns the same list, which is null until
 * set.
 */
using System.Collections.Generic;

public class ResTitleLevelActivateNumMessage : Message
{
    public List<TitleLevelInfo> ActivateTitleList { get; set; }

    public List<TitleLevelInfo> GetActivateTitleList()
    {
        return ActivateTitleList;
    }
}
