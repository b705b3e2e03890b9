/*
 * Tracks month cards, permanent month cards and privilege cards by id on top of the commodity card
 * base. CreateCard gives a new card its type from the recharge config. A purchase sets the card's
 * type and purchase count and raises the purchase event. Each commodity info init walks
 * RechargeMgr's month card records, marks those cards as bought, and raises a validity event when
 * a record's remaining time differs from the stored Validity.
 */
using System.Collections.Generic;

/// <summary>
/// Month cards, permanent month cards and privilege cards, with the validity of each from the
/// month card records.
/// </summary>
public class MonthCardMgr : CommodityCardMgr<MonthCardMgr.MonthCard>
{
    /// <summary>
    /// OnInitCommodityInfo picks Start when validity rises from zero or below, Expire when it drops
    /// to zero or below, and Change otherwise.
    /// </summary>
    public enum ValidityChangedType
    {
        Start,      //有效期开始
        Change,     //有效期变化
        Expire,     //有效期结束
    }

    /// <summary>
    /// Mutable per-id record; Validity mirrors the LastTime of the latest month card record seen.
    /// </summary>
    public class MonthCard
    {
        public int CardId;

        public CommodityType CommodityType;

        public int PurchasedTimes;

        public int Validity;

        /// <summary>
        /// A card that cannot be bought again: a permanent or privilege card once bought. The
        /// renewable month card is never expired.
        /// </summary>
        public bool IsExpiry
        {
            get
            {
                // A permanent card with PurchasedTimes 1 counts as expired and one with 0 does
                // not; a MonthCard stays false whatever its count.
                if (CommodityType == CommodityType.MonthCard)
                {
                    return false;
                }
                return PurchasedTimes > 0;
            }
        }
    }

    /// <summary>
    /// Raised after a purchase with the card id and that card's IsExpiry.
    /// </summary>
    public event Callback<int, bool> OnPurchasedMonthCardEvent;

    /// <summary>
    /// Raised with the card id, the kind of change and the new remaining time.
    /// </summary>
    public event Callback<int, MonthCardMgr.ValidityChangedType, int> OnMonthCardValidityChangedEvent;

    /// <summary>
    /// 特权卡: a privilege card bought and not expired.
    /// </summary>
    public bool HasPrivilegeCard
    {
        get
        {
            foreach (MonthCard card in Cards)
            {
                if (card.CommodityType == CommodityType.Privilege && card.PurchasedTimes > 0 && !card.IsExpiry)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public MonthCard GetMonthCard(int id)
    {
        return GetCard(id);
    }

    protected override MonthCard CreateCard(int id)
    {
        MonthCard card = new MonthCard();
        card.CardId = id;
        // MonthCard is the default kept when the recharge config has no entry for the id.
        card.CommodityType = CommodityType.MonthCard;
        UpdateCardType(card);
        return card;
    }

    private static void UpdateCardType(MonthCard card)
    {
        RechargeBaseInfo info = Singleton<GameManager>.Instance.RechargeMgr.GetRechargeBaseInfo(card.CardId);
        if (info != null)
        {
            // The config's integer commodity type is cast straight to the enum.
            card.CommodityType = (CommodityType)info.CommodityType;
        }
    }

    private static bool IsMonthCardType(CommodityType type)
    {
        return type == CommodityType.MonthCard || type == CommodityType.PermanentMonthCard || type == CommodityType.Privilege;
    }

    protected override void OnPurchaseCommodity(int commodityId, CommodityType type, int purchasedTimes)
    {
        // Only the three card types are handled; purchases of any other commodity type are ignored
        // here.
        if (!IsMonthCardType(type))
        {
            return;
        }
        MonthCard card = GetMonthCard(commodityId);
        // The purchase's type overrides the one from the config, and its count replaces the stored
        // count.
        card.CommodityType = type;
        card.PurchasedTimes = purchasedTimes;
        if (OnPurchasedMonthCardEvent != null)
        {
            OnPurchasedMonthCardEvent(commodityId, card.IsExpiry);
        }
    }

    protected override void OnInitCommodityInfo()
    {
        List<MonthCardInfo> monthCardInfos = Singleton<GameManager>.Instance.RechargeMgr.MonthCardInfos;
        for (int i = 0; i < monthCardInfos.Count; i++)
        {
            MonthCardInfo info = monthCardInfos[i];
            MonthCard card = GetMonthCard(info.CardId);
            UpdateCardType(card);
            // Having a record means the card was bought, so a count of zero is raised to one; a
            // count already set by a purchase is kept.
            if (card.PurchasedTimes == 0)
            {
                card.PurchasedTimes = 1;
            }
            // An unchanged remaining time raises no event.
            if (card.Validity == info.LastTime)
            {
                continue;
            }
            ValidityChangedType changedType = ValidityChangedType.Change;
            // Expire is tested first, so a value at or below zero is Expire even when the old one
            // was too; 0 to -1 is therefore Expire. For example, 0 to 30 is Start, 30 to 20 is
            // Change and 20 to 0 is Expire.
            if (info.LastTime <= 0)
            {
                changedType = ValidityChangedType.Expire;
            }
            else if (card.Validity <= 0)
            {
                changedType = ValidityChangedType.Start;
            }
            card.Validity = info.LastTime;
            if (OnMonthCardValidityChangedEvent != null)
            {
                OnMonthCardValidityChangedEvent(info.CardId, changedType, info.LastTime);
            }
        }
    }
}
