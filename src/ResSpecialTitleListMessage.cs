using System.Collections.Generic;

/// <summary>
/// The festival titles on sale; LeftTime is the seconds left of the sale.
/// </summary>
public class ResSpecialTitleListMessage : Message
{
    public List<SpecialTitleInfo> SpecialTitleList { get; set; }

    public float LeftTime { get; set; }

    public List<SpecialTitleInfo> GetSpecialTitleList()
    {
        return SpecialTitleList;
    }
}
