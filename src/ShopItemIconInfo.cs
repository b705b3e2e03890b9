using UnityEngine;

/// <summary>
/// One slot of the shop grid: item icon and name, price with the shop's discount, price currency
/// icon and the sold-out mark. A click on the buy button hands the slot to ShopPanel.BuyItem.
/// </summary>
public class ShopItemIconInfo : MonoBehaviour
{
    public ItemIconInfo itemIcon;
    public UILabel nameLabel;
    public UILabel priceLabel;
    public UISprite priceSpr;
    public GameObject sellOutObj;
    public UIButton buyBtn;

    private ShopItemInfo _shopItemInfo;
    private int _index = -1;

    public int Index
    {
        get { return _index; }
    }

    private void Awake()
    {
        if (itemIcon == null || nameLabel == null || priceLabel == null || priceSpr == null || sellOutObj == null || buyBtn == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("ShopItemIconInfo bind error");
            }
            return;
        }

        EventDelegate.Add(buyBtn.onClick, OnBuy);
    }

    public void SetShopItem(ShopType shopType, ShopItemInfo shopItemInfo)
    {
        _shopItemInfo = shopItemInfo;
        _index = shopItemInfo.Index;

        sellOutObj.SetActive(shopItemInfo.IsSellOut);

        GameManager gameManager = Singleton<GameManager>.Instance;
        ShopBaseInfo baseInfo = gameManager.Shop.FindShopBaseInfo(shopItemInfo.ShopItemId);
        // The catalog may arrive after the shop; the slot is drawn again on BaseInfoChangedEvent.
        if (baseInfo == null)
        {
            return;
        }

        ItemInfo detail = baseInfo.ShopItemDetail;
        itemIcon.SetItem(detail.ItemId, detail.ItemCount);
        ItemConfig itemConfig = Singleton<ConfigManager>.Instance.Item.FindConfigById(detail.ItemId);
        nameLabel.text = itemConfig != null ? LanUtil.GetLanStr(itemConfig.ItemName) : string.Empty;

        // DiscountNum 10000 is full price, e.g. 8000 makes a price of 100 cost 80.
        int price = baseInfo.Price;
        ShopInfo shopInfo = gameManager.Shop.FindShopInfo(shopType);
        if (shopInfo != null && shopInfo.DiscountNum > 0 && shopInfo.DiscountNum < 10000)
        {
            price = MathUtil.RoundToInt(price * shopInfo.DiscountNum * 0.0001f);
        }
        priceLabel.text = price.ToString();

        int iconId = Singleton<ConfigManager>.Instance.IconConfig.GetIconId(IconSystemId.Item, baseInfo.PriceType);
        ResourceConfig iconResContainer = null;
        ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Icon, iconId, out iconResContainer);
        if (iconResContainer != null)
        {
            priceSpr.atlas = iconResContainer.IconAtlas;
            priceSpr.spriteName = resource.iconSprite;
        }
    }

    private void OnBuy()
    {
        if (_shopItemInfo == null)
        {
            return;
        }

        // The slot sits under the grid of the shop panel that shows it.
        Transform t = transform.parent;
        while (t != null)
        {
            ShopPanel shopPanel = t.GetComponent<ShopPanel>();
            if (shopPanel != null)
            {
                shopPanel.BuyItem(_shopItemInfo);
                return;
            }
            t = t.parent;
        }
    }
}
