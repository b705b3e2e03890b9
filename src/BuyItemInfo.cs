/// <summary>
/// Open parameter of the buy confirmation panel: which shop slot is being bought.
/// </summary>
public class BuyItemInfo
{
    private SystemType _systemType;
    private int _shopItemId;
    private int _index;
    private ShopType _shopType;

    public BuyItemInfo(SystemType systemType, int shopItemId, int index, ShopType shopType)
    {
        _systemType = systemType;
        _shopItemId = shopItemId;
        _index = index;
        _shopType = shopType;
    }

    public SystemType SystemType
    {
        get { return _systemType; }
    }

    public int ShopItemId
    {
        get { return _shopItemId; }
    }

    public int Index
    {
        get { return _index; }
    }

    public ShopType ShopType
    {
        get { return _shopType; }
    }
}
