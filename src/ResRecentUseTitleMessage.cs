/*
 * Carries a list of ints; GetRecentUseList returns that list itself.
 */
using System.Collections.Generic;

public class ResRecentUseTitleMessage : Message
{
    public List<int> RecentUseList { get; set; }

    public List<int> GetRecentUseList()
    {
        return RecentUseList;
    }
}
