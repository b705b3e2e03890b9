using System.Collections.Generic;

/// <summary>
/// The cards of one kind bought in the top-up store (month cards, growth cards), by commodity id.
/// Purchases and card records come from RechargeMgr: its purchase event and each commodity info
/// refresh.
/// </summary>
public abstract class CommodityCardMgr<TCard> : GameSystem
{
    private Dictionary<int, TCard> _cardDic = new Dictionary<int, TCard>();

    public override void Init()
    {
        RechargeMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeMgr;
        rechargeMgr.OnPurchaseCommodityEvent += OnPurchaseCommodity;
        rechargeMgr.OnInitCommodityInfoEvent += OnInitCommodityInfo;
    }

    public override void Destroy()
    {
        GameManager instance = Singleton<GameManager>.Instance;
        if (instance != null)
        {
            instance.RechargeMgr.OnPurchaseCommodityEvent -= OnPurchaseCommodity;
            instance.RechargeMgr.OnInitCommodityInfoEvent -= OnInitCommodityInfo;
        }
    }

    public override void OnLogout()
    {
        _cardDic.Clear();
    }

    /// <summary>
    /// Never null: a card that was never bought comes back with no purchases.
    /// </summary>
    protected TCard GetCard(int id)
    {
        TCard card;
        if (!_cardDic.TryGetValue(id, out card))
        {
            card = CreateCard(id);
            _cardDic.Add(id, card);
        }
        return card;
    }

    protected Dictionary<int, TCard>.ValueCollection Cards
    {
        get { return _cardDic.Values; }
    }

    protected abstract TCard CreateCard(int id);

    protected abstract void OnPurchaseCommodity(int commodityId, CommodityType type, int purchasedTimes);

    /// <summary>
    /// The server lists only cards that were bought, so a listed card counts as bought once at
    /// least.
    /// </summary>
    protected abstract void OnInitCommodityInfo();
}
