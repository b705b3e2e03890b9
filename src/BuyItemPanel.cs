using UnityEngine;

/// <summary>
/// Confirms buying a shop slot (the open parameter is a BuyItemInfo): the item, its price after
/// the shop's discount, and the buy button.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class BuyItemPanel : MonoBehaviour
{
    public ItemIconInfo itemIcon;
    public UILabel priceLabel;
    public UIButton buyBtn;
    public UIButton closeBtn;

    private OpenClosePanel _openClosePanel;
    private BuyItemInfo _buyItemInfo;
    private int _priceType;
    private int _price;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        EventDelegate.Add(buyBtn.onClick, OnBuy);
        EventDelegate.Add(closeBtn.onClick, OnClose);
    }

    void OnOpenStart(object param)
    {
        _buyItemInfo = param as BuyItemInfo;
        ShopMgr shopMgr = Singleton<GameManager>.Instance.Shop;
        ShopBaseInfo baseInfo = shopMgr.FindShopBaseInfo(_buyItemInfo.ShopItemId);
        itemIcon.SetItem(baseInfo.ShopItemDetail.ItemId, baseInfo.ShopItemDetail.ItemCount);
        int price = baseInfo.Price;
        ShopInfo shopInfo = shopMgr.FindShopInfo(_buyItemInfo.ShopType);
        if (shopInfo != null && shopInfo.DiscountNum > 0 && shopInfo.DiscountNum < 10000)
        {
            price = MathUtil.RoundToInt(price * shopInfo.DiscountNum * 0.0001f);
        }
        priceLabel.text = price.ToString();
        _priceType = baseInfo.PriceType;
        _price = price;
    }

    /// <summary>
    /// Short of gold or soul, the notice offers the exchange or the top-up instead of buying; the
    /// panel closes either way.
    /// </summary>
    private void OnBuy()
    {
        PlayerBaseInfo playerInfo = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo;
        if (_priceType == (int)CurrencyType.Gold && playerInfo.Gold < _price)
        {
            Singleton<AlertMgr>.Instance.NoticeExchangeGold();
        }
        else if (_priceType == (int)CurrencyType.Soul && playerInfo.Soul < _price)
        {
            Singleton<AlertMgr>.Instance.NoticeRechargeSoul();
        }
        else
        {
            Singleton<GameManager>.Instance.Shop.ReqBuyShopItem(_buyItemInfo.ShopType, _buyItemInfo.Index);
        }
        OnClose();
    }

    private void OnClose()
    {
        _openClosePanel.Close(false);
    }
}
