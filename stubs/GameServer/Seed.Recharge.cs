// Stand-in game server: the recharge area's seed tables (top-up catalog, lottery pools, shops,
// exchange, VIP gifts, sign-in, events) and the seeded per-player state.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>Whether platform pay is open (ResRechargeState).</summary>
        public bool rechargeOpen;
        public List<RechargeBaseInfo> commodities = new List<RechargeBaseInfo>();
        /// <summary>Timed VIP offers; ExtProductId3 holds the seconds left.</summary>
        public List<RechargeExtraInfo> vipOffers = new List<RechargeExtraInfo>();
        /// <summary>The soul-bingo multiples (10000 = 1x) a bingo draws from.</summary>
        public List<int> bingoMultiples = new List<int>();
        public List<SeedVipLevel> vipLevels = new List<SeedVipLevel>();
        public SeedLottery lottery = new SeedLottery();
        public SeedRank rechargeRank = new SeedRank();
        /// <summary>The events of CampMgr (big gift, bingo, discounts).</summary>
        public List<CampVo> camps = new List<CampVo>();
        /// <summary>The events of CampSpecialMgr (consecutive-day top-up); the state is per player.</summary>
        public List<CampVoExtend> campExtends = new List<CampVoExtend>();
        public List<ShopBaseInfo> shopItems = new List<ShopBaseInfo>();
        public List<SeedShop> shops = new List<SeedShop>();
        public SeedExchange exchange = new SeedExchange();
        /// <summary>The reward of each day of the month, day 1 first, as SignInConfig holds it.</summary>
        public List<SignRewardItem> signRewards = new List<SignRewardItem>();
    }

    public partial class SeedPlayer
    {
        public List<ItemInfo> items = new List<ItemInfo>();
        /// <summary>Top-up made, in price units (100 = 1).</summary>
        public int rechargeTotal;
        public int consumeTotal;
        public int signedDays;
        /// <summary>Event entry id to its state (CampRewardState) for this player.</summary>
        public Dictionary<int, int> campStates = new Dictionary<int, int>();
    }

    public class SeedVipLevel
    {
        public int level;
        public List<PrivilegeInfo> privileges = new List<PrivilegeInfo>();
        public List<ItemInfo> gift = new List<ItemInfo>();
    }

    public class SeedLottery
    {
        public int goldCost;
        public int goldTenCost;
        public int freeGoldTimes;
        /// <summary>Seconds until the next free gold and soul draws.</summary>
        public int goldCd;
        public int soulCd;
        public int soulLimit;
        public int tenSoulLimit;
        public int specialLimit;
        public int silverTicketPrice;
        public int goldTicketPrice;
        public int millionTicketPrice;
        /// <summary>The pools by draw kind: 0 gold, 1 soul, 2 special.</summary>
        public List<List<SeedDrop>> pools = new List<List<SeedDrop>>();
    }

    public class SeedDrop
    {
        public int itemId;
        public int count;
        public int weight;
    }

    public class SeedRank
    {
        public string startTime;
        public string endTime;
        public List<RankingReward> rewards = new List<RankingReward>();
    }

    public class SeedShop
    {
        public int type;
        public List<int> stock = new List<int>();
        public int slots;
        public int refreshCd;
        public int refreshItemId;
        public int refreshSoul;
        public int freeRefreshTimes;
    }

    public class SeedExchange
    {
        public int moneyBase;
        public int playerLevelRatio;
        public int addEnergy;
        public int goldTimes;
        public int energyTimes;
        /// <summary>The n-th exchange of the day: its gold ratio (10000 = 1x) and soul costs.</summary>
        public List<SeedExchangeRow> rows = new List<SeedExchangeRow>();
    }

    public class SeedExchangeRow
    {
        public int goldRatio;
        public int goldSoul;
        public int energySoul;
    }
}
