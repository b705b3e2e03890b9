using System.Collections.Generic;

/// <summary>
/// Commodities already bought with the base reward ratio bonus.
/// </summary>
public class ResSoulBingoCommodityMessage : Message
{
    public ResSoulBingoCommodityMessage()
    {
        CommodityIds = new List<int>();
    }

    public List<int> CommodityIds { get; set; }

    public List<int> GetCommodityIds()
    {
        return CommodityIds;
    }
}
