using System.Collections.Generic;

/// <summary>
/// The store catalog and whether the shop category tabs are open.
/// </summary>
public class ResShopBaseInfoMessage : Message
{
    public ResShopBaseInfoMessage()
    {
        BaseInfoList = new List<ShopBaseInfo>();
    }

    public List<ShopBaseInfo> BaseInfoList { get; set; }

    public bool IsOpenFication { get; set; }
}
