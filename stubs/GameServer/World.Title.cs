// Stand-in game server: the player's titles (owned, worn, recent), the festival title sale, and
// the wear and buy requests.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class SeedTitle
    {
        public int titleId;
        /// <summary>0 not activated, 1 can activate, 2 worn, 3 owned (can wear).</summary>
        public int state;
        /// <summary>A TitleOverViewType: 1 text, 2 picture, 3 effect, 4 animation.</summary>
        public int titleLevel;
        public int tagId;
        /// <summary>0 achievement, 1 festival.</summary>
        public int titleType;
        public int cur;
        public int total;
    }

    public class SeedTitleSale
    {
        public int titleId;
        /// <summary>2 soul; 1 real money, bought through the recharge purchase of commodityId.</summary>
        public int priceType;
        public int price;
        public int commodityId;
    }

    public partial class SeedPlayer
    {
        public List<SeedTitle> titles = new List<SeedTitle>();
        public List<SeedTitleSale> titleSale = new List<SeedTitleSale>();
        /// <summary>Seconds the festival sale lasts from the server's start.</summary>
        public int titleSaleSeconds;
    }

    public partial class Player
    {
        public List<TitleInfo> Titles;
        /// <summary>The titles last worn, latest first.</summary>
        public List<int> RecentTitles = new List<int>();
        public DateTime TitleSaleEnd;
    }

    public partial class World
    {
        private const int TITLE_OWNED = 3;
        private const int TITLE_WORN = 2;
        private const int TITLE_CAN_ACTIVATE = 1;
        private const int SOUL_PRICE = 2;
        private const int RECENT_TITLE_COUNT = 8;

        partial void AddTitleHandlers()
        {
            On<ReqChangeTitleStateMessage>(ReqChangeTitleState);
            On<ReqBuyTitleMessage>(ReqBuyTitle);
        }

        partial void SendTitlePushes(Session session)
        {
            Player player = session.Player;
            ResTitleInfosMessage titles = new ResTitleInfosMessage();
            titles.Infos = new List<TitleInfo>(PlayerTitles(player));
            session.Send(titles);
            SendRecentTitles(session, player);
            SendTitleLevels(session, player);

            ResSpecialTitleListMessage sale = new ResSpecialTitleListMessage();
            sale.SpecialTitleList = new List<SpecialTitleInfo>();
            sale.LeftTime = (float)Math.Max(0, (player.TitleSaleEnd - Now).TotalSeconds);
            if (sale.LeftTime > 0)
            {
                foreach (SeedTitleSale seed in player.Seed.titleSale)
                {
                    SpecialTitleInfo info = new SpecialTitleInfo();
                    info.TitleId = seed.titleId;
                    info.PriceType = seed.priceType;
                    info.Price = seed.price;
                    info.CommodityId = seed.commodityId;
                    sale.SpecialTitleList.Add(info);
                }
            }
            session.Send(sale);
        }

        /// <summary>
        /// The player's titles, made from the seed at first use; the sale ends titleSaleSeconds
        /// after that.
        /// </summary>
        private List<TitleInfo> PlayerTitles(Player player)
        {
            if (player.Titles == null)
            {
                player.Titles = new List<TitleInfo>();
                foreach (SeedTitle seed in player.Seed.titles)
                {
                    TitleInfo info = new TitleInfo();
                    info.TitleId = seed.titleId;
                    info.State = seed.state;
                    info.TitleLevel = seed.titleLevel;
                    info.TagID = seed.tagId;
                    info.TitleType = seed.titleType;
                    info.CurTitle = seed.cur;
                    info.TotalRequire = seed.total;
                    player.Titles.Add(info);
                    if (info.State == TITLE_WORN)
                    {
                        player.RecentTitles.Add(info.TitleId);
                    }
                }
                player.TitleSaleEnd = Now.AddSeconds(player.Seed.titleSaleSeconds);
            }
            return player.Titles;
        }

        private static TitleInfo FindTitle(Player player, int titleId)
        {
            return player.Titles.Find(t => t.TitleId == titleId);
        }

        /// <summary>
        /// Wears an owned title (taking off the one worn), takes off the worn one, or activates and
        /// wears one that can be activated. Result 1: the player has no such title to wear.
        /// </summary>
        private void ReqChangeTitleState(Session session, ReqChangeTitleStateMessage req)
        {
            Player player = session.Player;
            TitleInfo title = player == null ? null : FindTitle(player, req.TitleId);
            ResChangeTitleStateMessage res = new ResChangeTitleStateMessage();
            res.TitleId = req.TitleId;
            if (title == null || (title.State != TITLE_OWNED && title.State != TITLE_WORN && title.State != TITLE_CAN_ACTIVATE))
            {
                res.Result = 1;
                session.Send(res);
                return;
            }
            res.OldState = title.State;
            if (title.State == TITLE_WORN)
            {
                title.State = TITLE_OWNED;
            }
            else
            {
                TitleInfo worn = player.Titles.Find(t => t.State == TITLE_WORN);
                if (worn != null)
                {
                    worn.State = TITLE_OWNED;
                    res.LastId = worn.TitleId;
                }
                title.State = TITLE_WORN;
                player.RecentTitles.Remove(title.TitleId);
                player.RecentTitles.Insert(0, title.TitleId);
                if (player.RecentTitles.Count > RECENT_TITLE_COUNT)
                {
                    player.RecentTitles.RemoveAt(RECENT_TITLE_COUNT);
                }
            }
            res.State = title.State;
            session.Send(res);
            SendRecentTitles(session, player);
            if (res.OldState == TITLE_CAN_ACTIVATE)
            {
                SendTitleLevels(session, player);
            }
        }

        /// <summary>
        /// Buys a festival title on sale for soul: Result 1 not on sale (or not for soul, or the
        /// sale is over), 2 already owned, 3 not enough soul.
        /// </summary>
        private void ReqBuyTitle(Session session, ReqBuyTitleMessage req)
        {
            Player player = session.Player;
            SeedTitleSale sale = player.Seed.titleSale.Find(s => s.titleId == req.TitleId && s.priceType == req.PriceType);
            TitleInfo title = FindTitle(player, req.TitleId);
            ResBuyTitleMessage res = new ResBuyTitleMessage();
            res.TitleId = req.TitleId;
            if (sale == null || sale.priceType != SOUL_PRICE || title == null || Now >= player.TitleSaleEnd)
            {
                res.Result = 1;
            }
            else if (title.State != 0)
            {
                res.Result = 2;
            }
            else if (player.Soul < sale.price)
            {
                res.Result = 3;
            }
            if (res.Result != 0)
            {
                session.Send(res);
                return;
            }
            player.Soul -= sale.price;
            SendAttribute(player, PlayerAttributeType.Soul, player.Soul);
            title.State = TITLE_OWNED;
            res.State = title.State;
            session.Send(res);
            SendTitleLevels(session, player);
        }

        private static void SendRecentTitles(Session session, Player player)
        {
            ResRecentUseTitleMessage recent = new ResRecentUseTitleMessage();
            recent.RecentUseList = new List<int>(player.RecentTitles);
            session.Send(recent);
        }

        /// <summary>How many titles of each level the player owns (worn or can wear).</summary>
        private static void SendTitleLevels(Session session, Player player)
        {
            SortedDictionary<int, int> counts = new SortedDictionary<int, int>();
            foreach (TitleInfo title in player.Titles)
            {
                if (title.State == TITLE_OWNED || title.State == TITLE_WORN)
                {
                    int count;
                    counts.TryGetValue(title.TitleLevel, out count);
                    counts[title.TitleLevel] = count + 1;
                }
            }
            ResTitleLevelActivateNumMessage levels = new ResTitleLevelActivateNumMessage();
            levels.ActivateTitleList = new List<TitleLevelInfo>();
            foreach (KeyValuePair<int, int> pair in counts)
            {
                TitleLevelInfo info = new TitleLevelInfo();
                info.Level = pair.Key;
                info.ActivateNum = pair.Value;
                levels.ActivateTitleList.Add(info);
            }
            session.Send(levels);
        }
    }
}
