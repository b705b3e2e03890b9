using System.Collections.Generic;

/// <summary>
/// Growth cards (成长基金). Purchases and the used value come from RechargeMgr: its purchase
/// event and the growth card records of each commodity info refresh.
/// </summary>
public class GrowthCardMgr : GameSystem
{
    public class GrowthCard
    {
        public int CommodityId;

        public int PurchasedTimes;

        public int UsedValue;

        /// <summary>
        /// A growth card is bought once; after that it is off sale.
        /// </summary>
        public bool IsExpiry
        {
            get
            {
                return PurchasedTimes > 0;
            }
        }
    }

    private Dictionary<int, GrowthCard> _growthCardDic = new Dictionary<int, GrowthCard>();

    public event Callback<int, bool, int> OnUseGrowthCardEvent;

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
        _growthCardDic.Clear();
    }

    /// <summary>
    /// Never null: a card that was never bought comes back with no purchases.
    /// </summary>
    public GrowthCard GetGrowthCard(int id)
    {
        GrowthCard card = null;
        if (!_growthCardDic.TryGetValue(id, out card))
        {
            card = new GrowthCard();
            card.CommodityId = id;
            _growthCardDic.Add(id, card);
        }
        return card;
    }

    private void OnPurchaseCommodity(int commodityId, CommodityType type, int purchasedTimes)
    {
        if (type != CommodityType.GrowthCard)
        {
            return;
        }
        GetGrowthCard(commodityId).PurchasedTimes = purchasedTimes;
    }

    /// <summary>
    /// The server lists only cards that were bought, so a listed card counts as bought once at
    /// least.
    /// </summary>
    private void OnInitCommodityInfo()
    {
        List<GrowthCardInfo> growthCardInfos = Singleton<GameManager>.Instance.RechargeMgr.GrowthCardInfos;
        for (int i = 0; i < growthCardInfos.Count; i++)
        {
            GrowthCardInfo info = growthCardInfos[i];
            GrowthCard card = GetGrowthCard(info.CommodityId);
            if (card.PurchasedTimes == 0)
            {
                card.PurchasedTimes = 1;
            }
            if (card.UsedValue == info.UsedValue)
            {
                continue;
            }
            card.UsedValue = info.UsedValue;
            if (OnUseGrowthCardEvent != null)
            {
                OnUseGrowthCardEvent(info.CommodityId, card.IsExpiry, info.UsedValue);
            }
        }
    }
}
