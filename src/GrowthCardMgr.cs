/*
 * Keeps one GrowthCard per growth card commodity, created on demand through CreateCard when the
 * CommodityCardMgr base looks a card up. A purchase of the GrowthCard commodity type records the
 * purchased count on the card. OnInitCommodityInfo syncs the cards from the recharge manager's
 * growth card records: each recorded card is marked as bought, and OnUseGrowthCardEvent is raised
 * when its used value changed.
 */
using System.Collections.Generic;

/// <summary>
/// Growth cards (成长基金), with the used value of each from the growth card records.
/// </summary>
public class GrowthCardMgr : CommodityCardMgr<GrowthCardMgr.GrowthCard>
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

    public event Callback<int, bool, int> OnUseGrowthCardEvent;

    public GrowthCard GetGrowthCard(int id)
    {
        return GetCard(id);
    }

    protected override GrowthCard CreateCard(int id)
    {
        GrowthCard card = new GrowthCard();
        card.CommodityId = id;
        return card;
    }

    protected override void OnPurchaseCommodity(int commodityId, CommodityType type, int purchasedTimes)
    {
        if (type != CommodityType.GrowthCard)
        {
            return;
        }
        GetGrowthCard(commodityId).PurchasedTimes = purchasedTimes;
    }

    protected override void OnInitCommodityInfo()
    {
        List<GrowthCardInfo> growthCardInfos = Singleton<GameManager>.Instance.RechargeMgr.GrowthCardInfos;
        for (int i = 0; i < growthCardInfos.Count; i++)
        {
            GrowthCardInfo info = growthCardInfos[i];
            GrowthCard card = GetGrowthCard(info.CommodityId);
            // A record stands for a bought card, so a count still at 0 becomes 1, which also makes
            // IsExpiry true for the event below.
            if (card.PurchasedTimes == 0)
            {
                card.PurchasedTimes = 1;
            }
            // No event is raised when the value is unchanged, so a card synced from 0 to 0 stays
            // silent.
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
