// Stand-in game server: the recharge area. Top-up store bought with soul (platform pay is never
// credited), soul bingo, ticket buying, lottery draws, recharge and consume ranks, shops, exchange,
// VIP gifts, sign-in and event claims, each reply computed from the seed tables and the player's
// state, which keeps what changes.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        public Dictionary<int, int> Items = new Dictionary<int, int>();
        public Dictionary<int, int> CommodityBuyTimes = new Dictionary<int, int>();
        /// <summary>When each timed VIP offer ends for the player, from the first time it was sent.</summary>
        public Dictionary<int, DateTime> OfferEnds = new Dictionary<int, DateTime>();
        public List<int> BingoCommodities = new List<int>();
        public int BingoCount;
        /// <summary>The best bingo multiple (10000 = 1x), given once to each activity commodity, and the last one drawn.</summary>
        public int BingoMultiple = 10000;
        public int BingoLast;
        public int RechargeTotal;
        public int ConsumeTotal;
        public int ConsumeToday;
        public int GoldFreeLeft = -1;
        public DateTime GoldFreeAt;
        public DateTime SoulFreeAt;
        public int GoldDraws;
        public int SoulDraws;
        public int[] TodaySoulDraws = new int[3];
        public Dictionary<int, List<ShopItemInfo>> Shops = new Dictionary<int, List<ShopItemInfo>>();
        public Dictionary<int, int> ShopFreeRefreshes = new Dictionary<int, int>();
        public int GoldExchanges;
        public int EnergyExchanges;
        public int Health;
        public List<int> VipGifts = new List<int>();
        public int SignedDays = -1;
        public bool SignedToday;
        public Dictionary<int, int> CampStates;
        /// <summary>How many times the player took each event entry.</summary>
        public Dictionary<int, int> CampTimes = new Dictionary<int, int>();
        /// <summary>The day the daily counts belong to.</summary>
        public DateTime Day;
    }

    public partial class World
    {
        /// <summary>ResBuySoulItem and ResRecharge results.</summary>
        private const int BUY_OK = 0;
        private const int BUY_FAILED = 1;

        partial void AddRechargeHandlers()
        {
            On<ReqBuySoulItemMessage>(ReqBuySoulItem);
            On<ReqRechargeTencentMessage>(ReqRechargeTencent);
            On<ReqRechargeSoulBingoMessage>(ReqRechargeSoulBingo);
            On<ReqBuyLotteryItemMessage>(ReqBuyLotteryItem);
            On<ReqBuyMillionLotteryItemMessage>(ReqBuyMillionLotteryItem);
            On<ReqStartLotteryMessage>(ReqStartLottery);
            On<ReqRechargeRankListMessage>(ReqRechargeRankList);
            On<ReqShopInfoMessage>(ReqShopInfo);
            On<ReqRefreshShopMessage>(ReqRefreshShop);
            On<ReqBuyShopItemMessage>(ReqBuyShopItem);
            On<ReqExchangeMessage>(ReqExchange);
            On<ReqGetVipRewardMessage>(ReqGetVipReward);
            On<ReqSignMessage>(ReqSign);
            On<ReqCampExchangeMessage>(ReqCampExchange);
        }

        partial void SendRechargePushes(Session session)
        {
            Player player = session.Player;
            InitRechargeState(player);
            NewDay(player);
            ResRechargeStateMessage state = new ResRechargeStateMessage();
            state.State = _seed.rechargeOpen ? 1 : 0;
            session.Send(state);
            SendItems(session, new List<int>(player.Items.Keys));
            SendPrivileges(session, player);

            ResCampInfosMessage camps = new ResCampInfosMessage();
            camps.CampVoList = _seed.camps.ConvertAll(c => PlayerCampVo(player, c));
            session.Send(camps);
            SendCampExtends(session, player);

            ResCommodityOnSellMessage onSell = new ResCommodityOnSellMessage();
            onSell.OnsellList = new List<RechargeBaseInfo>(_seed.commodities);
            session.Send(onSell);
            SendCommodityInfos(session, player);
            SendCommodityExtraInfo(session, player);
            SendBingo(session, player);

            SendLotteryInfo(session, player);
            SendSyncRank(session);

            ResShopBaseInfoMessage shopBase = new ResShopBaseInfoMessage();
            shopBase.BaseInfoList = new List<ShopBaseInfo>(_seed.shopItems);
            shopBase.IsOpenFication = true;
            session.Send(shopBase);
            SendExchangeInfo(session, player);
            SendVipGifts(session, player);
            SendSignInfo(session, player, false);
        }

        /// <summary>The player's seeded recharge state, taken once.</summary>
        private void InitRechargeState(Player player)
        {
            if (player.CampStates != null)
            {
                return;
            }
            foreach (ItemInfo item in player.Seed.items)
            {
                player.Items[item.ItemId] = item.ItemCount;
            }
            player.RechargeTotal = player.Seed.rechargeTotal;
            player.ConsumeTotal = player.Seed.consumeTotal;
            player.SignedDays = player.Seed.signedDays;
            player.GoldFreeLeft = _seed.lottery.freeGoldTimes;
            player.CampStates = new Dictionary<int, int>(player.Seed.campStates);
        }

        /// <summary>Sets the player's soul and tells the client, as a top-up the platform credits does.</summary>
        public void SetSoul(Player player, int soul)
        {
            lock (this)
            {
                player.Soul = soul;
                SendAttribute(player, PlayerAttributeType.Soul, soul);
            }
        }

        /// <summary>A new day clears the daily counts, and a new month the sign-in.</summary>
        private void NewDay(Player player)
        {
            DateTime today = Now.Date;
            if (player.Day == today)
            {
                return;
            }
            if (player.Day != default(DateTime) && player.Day.Month != today.Month)
            {
                player.SignedDays = 0;
            }
            player.Day = today;
            player.SignedToday = false;
            player.TodaySoulDraws = new int[3];
            player.ConsumeToday = 0;
            player.GoldExchanges = 0;
            player.EnergyExchanges = 0;
            player.ShopFreeRefreshes.Clear();
        }

        #region top-up store

        private void ReqBuySoulItem(Session session, ReqBuySoulItemMessage req)
        {
            Player player = session.Player;
            RechargeBaseInfo info = _seed.commodities.Find(c => c.CommodityId == req.CommodityId);
            ResBuySoulItemMessage res = new ResBuySoulItemMessage();
            res.CommodityId = req.CommodityId;
            int bought = BuyTimes(player, req.CommodityId);
            // Soul prices are in hundredths, as the client shows them.
            int soul = info == null ? 0 : info.CommodityPrice.PriceCount / 100;
            DateTime offerEnd;
            if (player.OfferEnds.TryGetValue(req.CommodityId, out offerEnd) && offerEnd <= Now)
            {
                info = null;
            }
            if (info == null || info.CommodityPrice.PriceType != 2 || player.Soul < soul
                || (info.Count != 0 && bought >= info.Count) || player.VipLevel < VipNeed(info))
            {
                res.Result = BUY_FAILED;
                res.BuyTime = bought;
                session.Send(res);
                return;
            }
            SpendSoul(player, soul);
            player.CommodityBuyTimes[req.CommodityId] = bought + 1;
            List<int> changed = new List<int>();
            GiveItems(player, info.GetBaseReward(), changed);
            bool open = _seed.camps.Exists(c => c.MainGroup == (int)CampType.RechargeBaseRewardRatio);
            if (open && info.ActivityCommodity == 1 && !player.BingoCommodities.Contains(info.CommodityId))
            {
                player.BingoCommodities.Add(info.CommodityId);
                foreach (ItemInfo item in info.GetBaseReward())
                {
                    ItemInfo extra = new ItemInfo();
                    extra.ItemId = item.ItemId;
                    extra.ItemCount = (int)Math.Round(item.ItemCount * (player.BingoMultiple - 10000) * 0.0001);
                    GiveItems(player, new List<ItemInfo> { extra }, changed);
                }
            }
            SendItems(session, changed);
            res.Result = BUY_OK;
            res.BuyTime = bought + 1;
            session.Send(res);
            if (info.CommodityType == (int)CommodityType.VipRechargeVommodity)
            {
                SendCommodityExtraInfo(session, player);
            }
            SendBingoCommodities(session, player);
        }

        /// <summary>Platform pay is never credited by the stand-in: the reply says it failed.</summary>
        private void ReqRechargeTencent(Session session, ReqRechargeTencentMessage req)
        {
            ResRechargeMessage res = new ResRechargeMessage();
            res.CommodityId = req.ProductId;
            res.Result = BUY_FAILED;
            res.OrderId = string.Empty;
            res.BuyTime = BuyTimes(session.Player, req.ProductId);
            session.Send(res);
        }

        private void ReqRechargeSoulBingo(Session session, ReqRechargeSoulBingoMessage req)
        {
            Player player = session.Player;
            bool open = _seed.camps.Exists(c => c.MainGroup == (int)CampType.RechargeBaseRewardRatio);
            if (!open || _seed.bingoMultiples.Count == 0 || player.BingoCount >= Privilege(player, PrivilegeID.RechargeBingoTimes))
            {
                return;
            }
            player.BingoCount++;
            player.BingoLast = _seed.bingoMultiples[_random.Next(_seed.bingoMultiples.Count)];
            player.BingoMultiple = Math.Max(player.BingoMultiple, player.BingoLast);
            SendBingo(session, player);
        }

        private void SendCommodityInfos(Session session, Player player)
        {
            ResCommodityInfosMessage res = new ResCommodityInfosMessage();
            foreach (KeyValuePair<int, int> pair in player.CommodityBuyTimes)
            {
                NormalCommodityInfo info = new NormalCommodityInfo();
                info.CommodityId = pair.Key;
                info.BuyTime = pair.Value;
                res.NormalInfos.Add(info);
            }
            session.Send(res);
        }

        private void SendCommodityExtraInfo(Session session, Player player)
        {
            ResCommodityExtraInfoMessage res = new ResCommodityExtraInfoMessage();
            DateTime now = Now;
            foreach (RechargeExtraInfo offer in _seed.vipOffers)
            {
                DateTime end;
                if (!player.OfferEnds.TryGetValue(offer.CommodityId, out end))
                {
                    end = now.AddSeconds(double.Parse(offer.ExtProductId3));
                    player.OfferEnds[offer.CommodityId] = end;
                }
                if (end > now)
                {
                    RechargeExtraInfo left = new RechargeExtraInfo();
                    left.CommodityId = offer.CommodityId;
                    left.DisplayType = offer.DisplayType;
                    left.Precondition = offer.Precondition;
                    left.ExtProductId3 = ((int)Math.Ceiling((end - now).TotalSeconds)).ToString();
                    res.OnsellExtraList.Add(left);
                }
                int bought = BuyTimes(player, offer.CommodityId);
                if (bought > 0)
                {
                    NormalCommodityInfo info = new NormalCommodityInfo();
                    info.CommodityId = offer.CommodityId;
                    info.BuyTime = bought;
                    res.VipGiftInfos.Add(info);
                }
            }
            session.Send(res);
        }

        private void SendBingo(Session session, Player player)
        {
            ResRechargeSoulBingoMessage res = new ResRechargeSoulBingoMessage();
            res.Count = player.BingoCount;
            res.MaxMultiple = player.BingoMultiple;
            res.CurMultiple = player.BingoLast;
            session.Send(res);
            SendBingoCommodities(session, player);
        }

        private void SendBingoCommodities(Session session, Player player)
        {
            ResSoulBingoCommodityMessage res = new ResSoulBingoCommodityMessage();
            res.CommodityIds.AddRange(player.BingoCommodities);
            session.Send(res);
        }

        private static int VipNeed(RechargeBaseInfo info)
        {
            return info.Precondition != null && info.Precondition.Type == (int)PurchasePrecondition.VipLevel ? info.Precondition.Condition : 0;
        }

        #endregion

        #region tickets and lottery

        private void ReqBuyLotteryItem(Session session, ReqBuyLotteryItemMessage req)
        {
            int itemId = req.Type == 0 ? (int)TicketType.Normal : (int)TicketType.Special;
            int price = req.Type == 0 ? _seed.lottery.silverTicketPrice : _seed.lottery.goldTicketPrice;
            BuyTickets(session, itemId, price, req.Num);
        }

        private void ReqBuyMillionLotteryItem(Session session, ReqBuyMillionLotteryItemMessage req)
        {
            BuyTickets(session, (int)TicketType.Million, _seed.lottery.millionTicketPrice, req.Num);
        }

        private void BuyTickets(Session session, int itemId, int price, int num)
        {
            Player player = session.Player;
            if (num <= 0 || player.Soul < price * num)
            {
                return;
            }
            SpendSoul(player, price * num);
            AddItem(player, itemId, num);
            SendItems(session, new List<int> { itemId });
        }

        private void ReqStartLottery(Session session, ReqStartLotteryMessage req)
        {
            Player player = session.Player;
            SeedLottery table = _seed.lottery;
            LotteryType type = (LotteryType)req.Type;
            bool ten = type == LotteryType.TenGold || type == LotteryType.TenSoul;
            int pool = type == LotteryType.Gold || type == LotteryType.TenGold ? 0 : type == LotteryType.Special ? 2 : 1;
            DateTime now = Now;
            List<int> changed = new List<int>();
            if (pool == 0)
            {
                if (req.IsFree == 1 && type == LotteryType.Gold)
                {
                    if (player.GoldFreeLeft <= 0 || player.GoldFreeAt > now)
                    {
                        return;
                    }
                    player.GoldFreeLeft--;
                    player.GoldFreeAt = now.AddSeconds(table.goldCd);
                }
                else
                {
                    int cost = LotteryCost(ten ? table.goldTenCost : table.goldCost, type);
                    if (player.Gold < cost)
                    {
                        return;
                    }
                    player.Gold -= cost;
                    SendAttribute(player, PlayerAttributeType.Gold, player.Gold);
                }
                player.GoldDraws += ten ? 10 : 1;
            }
            else
            {
                int limitIndex = type == LotteryType.Soul ? 0 : type == LotteryType.TenSoul ? 1 : 2;
                int limit = limitIndex == 0 ? table.soulLimit : limitIndex == 1 ? table.tenSoulLimit : table.specialLimit;
                if (limit > 0 && player.TodaySoulDraws[limitIndex] >= limit)
                {
                    return;
                }
                if (pool == 2 && Privilege(player, PrivilegeID.LotterySpecial) <= 0)
                {
                    return;
                }
                if (req.IsFree == 1 && type == LotteryType.Soul)
                {
                    if (player.SoulFreeAt > now)
                    {
                        return;
                    }
                    player.SoulFreeAt = now.AddSeconds(table.soulCd);
                }
                else
                {
                    int ticket = pool == 2 ? (int)TicketType.Special : (int)TicketType.Normal;
                    int cost = LotteryCost(ten ? 10 : 1, type);
                    if (ItemCount(player, ticket) < cost)
                    {
                        return;
                    }
                    AddItem(player, ticket, -cost);
                    changed.Add(ticket);
                }
                player.TodaySoulDraws[limitIndex]++;
                player.SoulDraws += ten ? 10 : 1;
            }

            ResLotteryRewardMessage reward = new ResLotteryRewardMessage();
            for (int i = 0; i < (ten ? 10 : 1); ++i)
            {
                SeedDrop drop = Draw(table.pools[pool]);
                LotteryRewardItem item = new LotteryRewardItem();
                item.ItemId = drop.itemId;
                item.ItemCount = drop.count;
                reward.RewardList.Add(item);
                AddItem(player, drop.itemId, drop.count);
                changed.Add(drop.itemId);
            }
            SendItems(session, changed);
            SendLotteryInfo(session, player);
            session.Send(reward);
        }

        /// <summary>The cost after the running lottery discount event of the type (10000 = full price).</summary>
        private int LotteryCost(int cost, LotteryType type)
        {
            CampVo discount = _seed.camps.Find(c => c.MainGroup == (int)CampType.LotteryDiscount && c.SystemKey == (int)type);
            return discount == null ? cost : (int)Math.Round(cost * discount.SystemParam * 0.0001);
        }

        private SeedDrop Draw(List<SeedDrop> pool)
        {
            int total = 0;
            foreach (SeedDrop drop in pool)
            {
                total += drop.weight;
            }
            int roll = _random.Next(total);
            foreach (SeedDrop drop in pool)
            {
                roll -= drop.weight;
                if (roll < 0)
                {
                    return drop;
                }
            }
            return pool[pool.Count - 1];
        }

        private void SendLotteryInfo(Session session, Player player)
        {
            DateTime now = Now;
            ResLotteryInfoMessage info = new ResLotteryInfoMessage();
            info.LotteryInfo.ACdTime = (float)Math.Max(0, (player.GoldFreeAt - now).TotalSeconds);
            info.LotteryInfo.BCdTime = (float)Math.Max(0, (player.SoulFreeAt - now).TotalSeconds);
            info.LotteryInfo.ALeftCount = player.GoldFreeLeft;
            info.LotteryInfo.ALotteryCount = player.GoldDraws;
            info.LotteryInfo.BLotteryCount = player.SoulDraws;
            info.LotteryInfo.SilverTenFirst = player.SoulDraws == 0 ? 1 : 0;
            info.LotteryInfo.BFirstTime = player.SoulDraws == 0 ? 1 : 0;
            session.Send(info);

            ResLotteryLimitInfoMessage limit = new ResLotteryLimitInfoMessage();
            limit.OneSoulLimit = _seed.lottery.soulLimit;
            limit.TodayOneSoulTime = player.TodaySoulDraws[0];
            limit.TenSoulLimit = _seed.lottery.tenSoulLimit;
            limit.TodayTenSoulTimes = player.TodaySoulDraws[1];
            limit.SpecialSoulLimit = _seed.lottery.specialLimit;
            limit.TodaySpecialSoulTimes = player.TodaySoulDraws[2];
            session.Send(limit);
        }

        #endregion

        #region ranks

        private void SendSyncRank(Session session)
        {
            ResSyncRechargeRankMessage res = new ResSyncRechargeRankMessage();
            foreach (RechargeRankDate date in new RechargeRankDate[] { res.Recharge, res.Consume })
            {
                date.Type = string.IsNullOrEmpty(_seed.rechargeRank.startTime) ? 0 : 1;
                date.StartTime = _seed.rechargeRank.startTime;
                date.EndTime = _seed.rechargeRank.endTime;
                date.TodayLeftTime = (float)(Now.Date.AddDays(1) - Now).TotalSeconds;
                date.DayReward.AddRange(_seed.rechargeRank.rewards);
                date.SumReward.AddRange(_seed.rechargeRank.rewards);
            }
            session.Send(res);
        }

        /// <summary>
        /// The players of the session's server ranked by top-up and by soul spent, today and in
        /// all; nothing is credited today by platform pay, so today's top-up rank is empty.
        /// </summary>
        private void ReqRechargeRankList(Session session, ReqRechargeRankListMessage req)
        {
            ResRechargeRankListMessage res = new ResRechargeRankListMessage();
            res.RankInfo.Add(Rank(session, RechargeRankMgr.ContentType.RechargeOneDay, p => 0));
            res.RankInfo.Add(Rank(session, RechargeRankMgr.ContentType.RechargeAll, p => p.RechargeTotal));
            res.RankInfo.Add(Rank(session, RechargeRankMgr.ContentType.ConsumeOneDay, p => p.ConsumeToday));
            res.RankInfo.Add(Rank(session, RechargeRankMgr.ContentType.ConsumeAll, p => p.ConsumeTotal));
            session.Send(res);
        }

        private RechargeRankBean Rank(Session session, RechargeRankMgr.ContentType type, Func<Player, int> value)
        {
            List<Player> players = new List<Player>();
            foreach (Account account in _accounts.Values)
            {
                Player player = account.FindPlayer(session.ServerId);
                if (player != null)
                {
                    InitRechargeState(player);
                    if (value(player) > 0)
                    {
                        players.Add(player);
                    }
                }
            }
            players.Sort((a, b) => value(b).CompareTo(value(a)));
            RechargeRankBean bean = new RechargeRankBean();
            bean.Type = (int)type;
            foreach (Player player in players)
            {
                bean.RankNameList.Add(player.Name);
            }
            int index = players.IndexOf(session.Player);
            bean.MyRank = index + 1;
            // What the player needs to pass the one above (or to enter the rank), one unit more:
            // top-up amounts are in hundredths, as the client reads them.
            int unit = type == RechargeRankMgr.ContentType.RechargeOneDay || type == RechargeRankMgr.ContentType.RechargeAll ? 100 : 1;
            int mine = value(session.Player);
            bean.ImproveMoney = index == 0 ? 0 : index > 0 ? value(players[index - 1]) - mine + unit : unit;
            return bean;
        }

        #endregion

        #region shops

        private void ReqShopInfo(Session session, ReqShopInfoMessage req)
        {
            SeedShop shop = _seed.shops.Find(s => s.type == req.ShopType);
            if (shop == null)
            {
                return;
            }
            List<ShopItemInfo> items;
            if (!session.Player.Shops.TryGetValue(shop.type, out items))
            {
                RestockShop(session.Player, shop);
            }
            SendShop(session, shop);
        }

        /// <summary>A refresh is free while free ones are left, else takes a refresh item, else soul.</summary>
        private void ReqRefreshShop(Session session, ReqRefreshShopMessage req)
        {
            Player player = session.Player;
            SeedShop shop = _seed.shops.Find(s => s.type == req.ShopType);
            if (shop == null)
            {
                return;
            }
            int freeUsed;
            player.ShopFreeRefreshes.TryGetValue(shop.type, out freeUsed);
            if (freeUsed < shop.freeRefreshTimes)
            {
                player.ShopFreeRefreshes[shop.type] = freeUsed + 1;
            }
            else if (ItemCount(player, shop.refreshItemId) > 0)
            {
                AddItem(player, shop.refreshItemId, -1);
                SendItems(session, new List<int> { shop.refreshItemId });
            }
            else if (player.Soul >= shop.refreshSoul)
            {
                SpendSoul(player, shop.refreshSoul);
            }
            else
            {
                return;
            }
            RestockShop(player, shop);
            SendShop(session, shop);
        }

        private void ReqBuyShopItem(Session session, ReqBuyShopItemMessage req)
        {
            Player player = session.Player;
            List<ShopItemInfo> items;
            if (!player.Shops.TryGetValue(req.ShopType, out items))
            {
                return;
            }
            ShopItemInfo slot = items.Find(i => i.Index == req.Index);
            ShopBaseInfo info = slot == null ? null : _seed.shopItems.Find(b => b.Id == slot.ShopItemId);
            int price = info == null ? 0 : (int)Math.Round(info.Price * ShopDiscount(req.ShopType) * 0.0001);
            if (info == null || slot.IsSellOut || Currency(player, info.PriceType) < price)
            {
                return;
            }
            if (info.PriceType == (int)CurrencyType.Soul)
            {
                SpendSoul(player, price);
            }
            else
            {
                player.Gold -= price;
                SendAttribute(player, PlayerAttributeType.Gold, player.Gold);
            }
            slot.IsSellOut = true;
            AddItem(player, info.ShopItemDetail.ItemId, info.ShopItemDetail.ItemCount);
            SendItems(session, new List<int> { info.ShopItemDetail.ItemId });
            ResShopItemChangeMessage res = new ResShopItemChangeMessage();
            res.ShopType = req.ShopType;
            res.ShopItem = slot;
            session.Send(res);
        }

        /// <summary>The running shop discount event of the shop type (10000 = full price).</summary>
        private int ShopDiscount(int shopType)
        {
            CampVo discount = _seed.camps.Find(c => c.MainGroup == (int)CampType.ShopDiscount && c.SystemKey == shopType);
            return discount == null ? 10000 : discount.SystemParam;
        }

        private static int Currency(Player player, int priceType)
        {
            return priceType == (int)CurrencyType.Soul ? player.Soul : player.Gold;
        }

        private void RestockShop(Player player, SeedShop shop)
        {
            List<ShopItemInfo> items = new List<ShopItemInfo>();
            List<int> stock = new List<int>(shop.stock);
            for (int i = 0; i < shop.slots && stock.Count > 0; ++i)
            {
                int pick = _random.Next(stock.Count);
                ShopItemInfo item = new ShopItemInfo();
                item.Index = i;
                item.ShopItemId = stock[pick];
                stock.RemoveAt(pick);
                items.Add(item);
            }
            player.Shops[shop.type] = items;
        }

        private void SendShop(Session session, SeedShop shop)
        {
            Player player = session.Player;
            int freeUsed;
            player.ShopFreeRefreshes.TryGetValue(shop.type, out freeUsed);
            ResShopInfoMessage res = new ResShopInfoMessage();
            res.ShopType = shop.type;
            res.ItemList = player.Shops[shop.type];
            res.RefreshCD = shop.refreshCd;
            res.DiscountNum = ShopDiscount(shop.type);
            res.Level = player.Level;
            res.IsFreeRefresh = freeUsed < shop.freeRefreshTimes;
            res.IsEnableSoulRefresh = true;
            session.Send(res);
        }

        #endregion

        #region exchange, vip gifts, sign-in, events

        private void ReqExchange(Session session, ReqExchangeMessage req)
        {
            Player player = session.Player;
            SeedExchange table = _seed.exchange;
            bool gold = req.Type == (int)ExchangeType.ExchangeGold;
            int times = gold ? player.GoldExchanges : player.EnergyExchanges;
            if (times >= (gold ? table.goldTimes : table.energyTimes))
            {
                return;
            }
            SeedExchangeRow row = table.rows[Math.Min(times, table.rows.Count - 1)];
            int soul = gold ? row.goldSoul : row.energySoul;
            if (player.Soul < soul)
            {
                return;
            }
            SpendSoul(player, soul);
            if (gold)
            {
                player.GoldExchanges++;
                player.Gold += (int)Math.Round((table.moneyBase + table.playerLevelRatio * player.Level) * row.goldRatio * 0.0001);
                SendAttribute(player, PlayerAttributeType.Gold, player.Gold);
            }
            else
            {
                player.EnergyExchanges++;
                player.Health += table.addEnergy;
            }
            SendExchangeInfo(session, player);
        }

        private void SendExchangeInfo(Session session, Player player)
        {
            ResExchangeInfoMessage res = new ResExchangeInfoMessage();
            res.GoldTimes = player.GoldExchanges;
            res.PowerTimes = player.EnergyExchanges;
            session.Send(res);
        }

        private void ReqGetVipReward(Session session, ReqGetVipRewardMessage req)
        {
            Player player = session.Player;
            SeedVipLevel level = _seed.vipLevels.Find(v => v.level == req.VipLevel);
            if (level == null || player.VipLevel < req.VipLevel || player.VipGifts.Contains(req.VipLevel))
            {
                return;
            }
            player.VipGifts.Add(req.VipLevel);
            List<int> changed = new List<int>();
            GiveItems(player, level.gift, changed);
            SendItems(session, changed);
            SendVipGifts(session, player);
        }

        private void SendVipGifts(Session session, Player player)
        {
            ResVipGiftInfoMessage res = new ResVipGiftInfoMessage();
            res.GettedList = new List<int>(player.VipGifts);
            session.Send(res);
        }

        private void SendPrivileges(Session session, Player player)
        {
            ResVipPrivilegeMessage res = new ResVipPrivilegeMessage();
            SeedVipLevel level = _seed.vipLevels.Find(v => v.level == player.VipLevel);
            if (level != null)
            {
                res.PrivilegeList.AddRange(level.privileges);
            }
            session.Send(res);
        }

        private int Privilege(Player player, PrivilegeID id)
        {
            SeedVipLevel level = _seed.vipLevels.Find(v => v.level == player.VipLevel);
            PrivilegeInfo info = level == null ? null : level.privileges.Find(p => p.Id == (int)id);
            return info == null ? 0 : info.FunctionValue;
        }

        private void ReqSign(Session session, ReqSignMessage req)
        {
            Player player = session.Player;
            if (player.SignedToday || player.SignedDays >= _seed.signRewards.Count)
            {
                return;
            }
            player.SignedToday = true;
            player.SignedDays++;
            SignRewardItem day = _seed.signRewards[player.SignedDays - 1];
            ItemInfo reward = new ItemInfo();
            reward.ItemId = day.itemId;
            // The day's VIP level, reached, multiplies the reward.
            reward.ItemCount = day.vipLv != 0 && player.VipLevel >= day.vipLv ? day.itemCount * day.multiply : day.itemCount;
            List<int> changed = new List<int>();
            GiveItems(player, new List<ItemInfo> { reward }, changed);
            SendItems(session, changed);
            SendSignInfo(session, player, true);
        }

        private void SendSignInfo(Session session, Player player, bool isSign)
        {
            ResSignInfoMessage res = new ResSignInfoMessage();
            res.Month = Now.Month;
            res.SignedDays = player.SignedDays;
            res.IsSignedToday = player.SignedToday;
            res.IsSign = isSign ? 1 : 0;
            session.Send(res);
        }

        private void ReqCampExchange(Session session, ReqCampExchangeMessage req)
        {
            PayCamp(session, _seed.campExtends.Find(c => c.Id == req.Id));
        }

        /// <summary>
        /// Claims a reached event entry, or makes its exchange: takes its cost from the player's
        /// items (item 4 from the soul), pays its reward and counts it. LeftRewardTimes is how many times it may
        /// be taken (0 once, negative without end); the last time marks it claimed.
        /// </summary>
        private void PayCamp(Session session, CampVo vo)
        {
            Player player = session.Player;
            if (vo == null || CampState(player, vo) != CampRewardState.Reached)
            {
                return;
            }
            List<CampBaseReward> cost = vo.NeedItemList ?? new List<CampBaseReward>();
            foreach (CampBaseReward item in cost)
            {
                if ((item.ItemInfo.ItemId == SOUL_ITEM ? player.Soul : ItemCount(player, item.ItemInfo.ItemId)) < item.ItemInfo.ItemCount)
                {
                    return;
                }
            }
            List<int> changed = new List<int>();
            foreach (CampBaseReward item in cost)
            {
                if (item.ItemInfo.ItemId == SOUL_ITEM)
                {
                    SpendSoul(player, item.ItemInfo.ItemCount);
                    continue;
                }
                AddItem(player, item.ItemInfo.ItemId, -item.ItemInfo.ItemCount);
                changed.Add(item.ItemInfo.ItemId);
            }
            int times = CampTimes(player, vo) + 1;
            player.CampTimes[vo.Id] = times;
            if (vo.LeftRewardTimes >= 0 && times >= vo.LeftRewardTimes)
            {
                player.CampStates[vo.Id] = (int)CampRewardState.Rewarded;
            }
            ResCampRewardMessage reward = new ResCampRewardMessage();
            reward.RewardList = new List<ItemInfo>();
            reward.ShowCharacterList = new List<SoulPieceInfo>();
            reward.IsExtend = vo is CampVoExtend;
            foreach (CampBaseReward item in vo.RewardItemList)
            {
                reward.RewardList.Add(item.ItemInfo);
                GiveItems(player, new List<ItemInfo> { item.ItemInfo }, changed);
            }
            SendItems(session, changed);
            if (reward.IsExtend)
            {
                ResCampExtendInfoMessage info = new ResCampExtendInfoMessage();
                info.CampVo = PlayerCampVo(player, (CampVoExtend)vo);
                session.Send(info);
            }
            else
            {
                ResCampInfoMessage info = new ResCampInfoMessage();
                info.CampVo = PlayerCampVo(player, vo);
                session.Send(info);
            }
            session.Send(reward);
        }

        private void SendCampExtends(Session session, Player player)
        {
            ResCampExtendInfosMessage res = new ResCampExtendInfosMessage();
            res.CampVoList = new List<CampVoExtend>();
            foreach (CampVoExtend vo in _seed.campExtends)
            {
                res.CampVoList.Add(PlayerCampVo(player, vo));
            }
            session.Send(res);
        }

        private static CampRewardState CampState(Player player, CampVo vo)
        {
            int state;
            return player.CampStates.TryGetValue(vo.Id, out state) ? (CampRewardState)state : vo.RewardState;
        }

        private static int CampTimes(Player player, CampVo vo)
        {
            int times;
            player.CampTimes.TryGetValue(vo.Id, out times);
            return times;
        }

        /// <summary>The seeded entry with this player's state and times left.</summary>
        private static T PlayerCampVo<T>(Player player, T vo) where T : CampVo
        {
            T copy = (T)Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(vo), typeof(T));
            copy.RewardState = CampState(player, vo);
            if (vo.LeftRewardTimes > 0)
            {
                copy.LeftRewardTimes = Math.Max(0, vo.LeftRewardTimes - CampTimes(player, vo));
            }
            return copy;
        }

        #endregion

        #region player state

        private static int BuyTimes(Player player, int commodityId)
        {
            int times;
            player.CommodityBuyTimes.TryGetValue(commodityId, out times);
            return times;
        }

        private static int ItemCount(Player player, int itemId)
        {
            int count;
            player.Items.TryGetValue(itemId, out count);
            return count;
        }

        private static void AddItem(Player player, int itemId, int count)
        {
            player.Items[itemId] = ItemCount(player, itemId) + count;
        }

        /// <summary>Gold and soul (its currency id, or item 4 as rewards and exchanges name it) go to the
        /// player's purse, the other items to the bag (their ids to changed).</summary>
        private void GiveItems(Player player, List<ItemInfo> items, List<int> changed)
        {
            foreach (ItemInfo item in items)
            {
                if (item.ItemId == (int)CurrencyType.Gold)
                {
                    player.Gold += item.ItemCount;
                    SendAttribute(player, PlayerAttributeType.Gold, player.Gold);
                }
                else if (item.ItemId == (int)CurrencyType.Soul || item.ItemId == SOUL_ITEM)
                {
                    player.Soul += item.ItemCount;
                    SendAttribute(player, PlayerAttributeType.Soul, player.Soul);
                }
                else
                {
                    AddItem(player, item.ItemId, item.ItemCount);
                    changed.Add(item.ItemId);
                }
            }
        }

        /// <summary>Takes the soul and counts it for the consume rank.</summary>
        private void SpendSoul(Player player, int soul)
        {
            player.Soul -= soul;
            player.ConsumeTotal += soul;
            player.ConsumeToday += soul;
            SendAttribute(player, PlayerAttributeType.Soul, player.Soul);
        }

        private static void SendItems(Session session, List<int> itemIds)
        {
            ResItemInfoMessage res = new ResItemInfoMessage();
            res.ItemList = new List<ItemInfo>();
            foreach (int itemId in new HashSet<int>(itemIds))
            {
                ItemInfo info = new ItemInfo();
                info.ItemId = itemId;
                info.ItemCount = ItemCount(session.Player, itemId);
                res.ItemList.Add(info);
            }
            session.Send(res);
        }

        #endregion
    }
}
