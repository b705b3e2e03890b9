// Stand-in game server: the archive, arena, event, gift-code, gang-instance and achievement
// requests, each answered from the player's state here (seeded from GameServerSeed.json).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>The arena's rules the server keeps (the client reads the same from ArenaSetting).</summary>
    public class SeedArenaRules
    {
        public int fightCount = 5;
        public int fightNowCost = 20;
        public int[] addTimesCost = new int[] { 50 };
        public int cdTime = 600;
        public int awardCondition = 10;
        public List<ItemInfo> award = new List<ItemInfo>();
    }

    /// <summary>A gift code and the soul it gives, once a player.</summary>
    public class SeedGiftCode
    {
        public string code;
        public int soul;
    }

    /// <summary>The gang instances' rules: tries a day and the seconds between two tries.</summary>
    public class SeedGangRules
    {
        public int dayTimes = 3;
        public int activityCd = 1800;
    }

    public partial class Seed
    {
        public SeedArenaRules arena = new SeedArenaRules();
        public SeedGangRules gang = new SeedGangRules();
        public List<SeedGiftCode> giftCodes = new List<SeedGiftCode>();
        /// <summary>The reward of each achievement, by id, as AchievementConfig holds it.</summary>
        public Dictionary<int, ItemInfo> achievementRewards = new Dictionary<int, ItemInfo>();
    }

    public partial class SeedPlayer
    {
        public ArenaInfo arenaInfo = new ArenaInfo();
        public int arenaWinTimes;
        /// <summary>The other players of the arena the opponents are picked from.</summary>
        public List<ArenaOpponentInfo> arenaPlayers = new List<ArenaOpponentInfo>();
        public List<ArenaDefendInfo> arenaDefendLog = new List<ArenaDefendInfo>();
        public List<ArchiveInfo> archives = new List<ArchiveInfo>();
        public List<AchievementInfo> achievements = new List<AchievementInfo>();
        /// <summary>The gang's running instances and the one it is on.</summary>
        public List<ActivityInfo> gangActivities = new List<ActivityInfo>();
        public int gangActivityId;
    }

    public partial class Player
    {
        public ArenaInfo Arena;
        public int ArenaWinTimes;
        public int ArenaBuyTimes;
        public DateTime ArenaCdEnd;
        /// <summary>Where the next three opponents start in the arena's players.</summary>
        public int ArenaOpponentIndex;
        /// <summary>The treasure paid at the last award, told when the player is back in the arena.</summary>
        public List<ItemInfo> ArenaReward;
        public List<string> UsedGiftCodes = new List<string>();
        public DateTime GangCdEnd;
        /// <summary>When each gang instance closes, set from its seeded time left when first sent.</summary>
        public Dictionary<int, DateTime> GangCloseEnd = new Dictionary<int, DateTime>();
    }

    public partial class World
    {
        /// <summary>The item that is soul in a reward or a cost (the client's soul icon and soul exchanges go by it).</summary>
        private const int SOUL_ITEM = 4;

        partial void AddArchiveArenaHandlers()
        {
            On<ReqArenaInfoMessage>(ReqArenaInfo);
            On<ReqRefreshArenaOpponentMessage>(ReqRefreshArenaOpponent);
            On<ReqClearArenaCdMessage>(ReqClearArenaCd);
            On<ReqBuyArenaFightCountMessage>(ReqBuyArenaFightCount);
            On<ReqArenaDefendLogMessage>(ReqArenaDefendLog);
            On<ReqArchiveChangeMessage>(ReqArchiveChange);
            On<ReqOneKeyActivateArchiveMessage>(ReqOneKeyActivateArchive);
            On<ReqExchangeCodeRewardMessage>(ReqExchangeCodeReward);
            On<ReqAchievementRewardMessage>(ReqAchievementReward);
            On<ReqStartGangActivityMessage>(ReqStartGangActivity);
            On<ReqCampRewardMessage>(ReqCampReward);
        }

        partial void SendArchiveArenaPushes(Session session)
        {
            ResArchiveInfosMessage archives = new ResArchiveInfosMessage();
            archives.ArchiveInfoList = session.Player.Seed.archives;
            session.Send(archives);
            ResAchievementInfosMessage achievements = new ResAchievementInfosMessage();
            achievements.AchievementList = session.Player.Seed.achievements;
            session.Send(achievements);
            ResGangActivityInfosMessage gang = new ResGangActivityInfosMessage();
            gang.CurActivityId = session.Player.Seed.gangActivityId;
            gang.ActivityList = session.Player.Seed.gangActivities;
            gang.ActivityList.ForEach(delegate(ActivityInfo a) { SetGangCloseLeftTime(session.Player, a); });
            session.Send(gang);
        }

        /// <summary>The seconds left until the instance closes, counted from its first sending.</summary>
        private void SetGangCloseLeftTime(Player player, ActivityInfo info)
        {
            DateTime end;
            if (!player.GangCloseEnd.TryGetValue(info.Id, out end))
            {
                end = Now.AddSeconds(info.ActivityCloseLeftTime);
                player.GangCloseEnd[info.Id] = end;
            }
            info.ActivityCloseLeftTime = (float)Math.Max(0, (end - Now).TotalSeconds);
        }

        /// <summary>
        /// A try of a gang instance: refused when the boss is down, the day's tries are used or the
        /// cooldown runs; else a try is used and the cooldown starts.
        /// </summary>
        private void ReqStartGangActivity(Session session, ReqStartGangActivityMessage req)
        {
            Player player = session.Player;
            ActivityInfo info = player.Seed.gangActivities.Find(delegate(ActivityInfo a) { return a.Id == req.ActivityId; });
            if (info == null)
            {
                return;
            }
            float cd = (float)Math.Max(0, (player.GangCdEnd - Now).TotalSeconds);
            StartGangActivityResult result = StartGangActivityResult.Success;
            if (info.Info.Hp <= 0)
            {
                result = StartGangActivityResult.ActivityAlreadyFinished;
            }
            else if (info.SelfInfo.Times >= _seed.gang.dayTimes)
            {
                result = StartGangActivityResult.NotEnoughChanllengeChance;
            }
            else if (cd > 0)
            {
                result = StartGangActivityResult.ActivityInCD;
            }
            else
            {
                info.SelfInfo.Times++;
                player.GangCdEnd = Now.AddSeconds(_seed.gang.activityCd);
                cd = _seed.gang.activityCd;
            }
            info.ActivityCD = cd;
            SetGangCloseLeftTime(player, info);
            ResStartGangActivityMessage res = new ResStartGangActivityMessage();
            res.Result = (int)result;
            res.Info = info;
            res.PlayerName = string.Empty;
            session.Send(res);
        }

        /// <summary>A finished achievement's reward is claimed (and paid) once; any other claim changes nothing.</summary>
        private void ReqAchievementReward(Session session, ReqAchievementRewardMessage req)
        {
            AchievementInfo info = session.Player.Seed.achievements.Find(delegate(AchievementInfo a) { return a.Id == req.Id; });
            if (info == null)
            {
                return;
            }
            if (info.Status == (int)CondtionRewardMissionStatus.Finished)
            {
                info.Status = (int)CondtionRewardMissionStatus.Rewarded;
                ItemInfo reward;
                if (_seed.achievementRewards.TryGetValue(info.Id, out reward))
                {
                    PayReward(session.Player, new List<ItemInfo> { reward });
                }
            }
            ResAchievementInfoMessage res = new ResAchievementInfoMessage();
            res.Info = info;
            session.Send(res);
        }

        #region archive

        /// <summary>Activates an entry that can be; any other is refused (Result 1).</summary>
        private void ReqArchiveChange(Session session, ReqArchiveChangeMessage req)
        {
            ResArchiveChangeResultMessage res = new ResArchiveChangeResultMessage();
            res.ArchiveId = req.ArchiveId;
            res.Result = 1;
            ArchiveInfo info = session.Player.Seed.archives.Find(delegate(ArchiveInfo a) { return a.ArchiveId == req.ArchiveId; });
            if (info != null && info.ArchiveState == (int)ArchiveStatus.CanActivate)
            {
                info.ArchiveState = (int)ArchiveStatus.Active;
                res.Result = 0;
            }
            res.State = info == null ? 0 : info.ArchiveState;
            session.Send(res);
        }

        /// <summary>Activates every entry that can be; refused (Result 1) when there is none.</summary>
        private void ReqOneKeyActivateArchive(Session session, ReqOneKeyActivateArchiveMessage req)
        {
            ResOneKeyActivateArchiveMessage res = new ResOneKeyActivateArchiveMessage();
            res.ArchiveInfoList = new List<ArchiveInfo>();
            foreach (ArchiveInfo info in session.Player.Seed.archives)
            {
                if (info.ArchiveState == (int)ArchiveStatus.CanActivate)
                {
                    info.ArchiveState = (int)ArchiveStatus.Active;
                    res.ArchiveInfoList.Add(info);
                }
            }
            res.Result = res.ArchiveInfoList.Count > 0 ? 0 : 1;
            session.Send(res);
        }

        #endregion

        #region gift code

        /// <summary>A seeded code gives its soul once a player (1: no such code, 2: used already).</summary>
        /// <summary>An event entry of CampMgr's: claimed or exchanged as CampSpecialMgr's are.</summary>
        private void ReqCampReward(Session session, ReqCampRewardMessage req)
        {
            PayCamp(session, _seed.camps.Find(c => c.Id == req.Id && c.MainGroup == req.MainGroup && c.SubGroup == req.SubGroup));
        }

        private void ReqExchangeCodeReward(Session session, ReqExchangeCodeRewardMessage req)
        {
            Player player = session.Player;
            SeedGiftCode gift = _seed.giftCodes.Find(delegate(SeedGiftCode g) { return g.code == req.Code; });
            ResExchangeCodeRewardMessage res = new ResExchangeCodeRewardMessage();
            if (gift == null)
            {
                res.Result = 1;
            }
            else if (player.UsedGiftCodes.Contains(gift.code))
            {
                res.Result = 2;
            }
            else
            {
                player.UsedGiftCodes.Add(gift.code);
                player.Soul += gift.soul;
                SendAttribute(player, PlayerAttributeType.Soul, player.Soul);
            }
            session.Send(res);
        }

        #endregion

        #region arena

        private ArenaInfo GetArena(Player player)
        {
            if (player.Arena == null)
            {
                ArenaInfo seed = player.Seed.arenaInfo;
                player.Arena = new ArenaInfo();
                player.Arena.Rank = seed.Rank > 0 ? seed.Rank : 1000;
                player.Arena.BestRank = seed.BestRank > 0 ? seed.BestRank : player.Arena.Rank;
                player.Arena.LeftCount = seed.Rank > 0 ? seed.LeftCount : _seed.arena.fightCount;
                player.ArenaWinTimes = player.Seed.arenaWinTimes;
            }
            return player.Arena;
        }

        /// <summary>The arena's state and opponents, then the treasure paid since the player was last here.</summary>
        private void ReqArenaInfo(Session session, ReqArenaInfoMessage req)
        {
            SendArenaInfo(session);
            SendArenaOpponents(session);
            if (session.Player.ArenaReward != null)
            {
                ResArenaRewardMessage reward = new ResArenaRewardMessage();
                reward.RewardList = session.Player.ArenaReward;
                reward.TotalWinTimes = session.Player.ArenaWinTimes % _seed.arena.awardCondition;
                session.Send(reward);
                session.Player.ArenaReward = null;
            }
        }

        private void ReqRefreshArenaOpponent(Session session, ReqRefreshArenaOpponentMessage req)
        {
            session.Player.ArenaOpponentIndex += 3;
            SendArenaOpponents(session);
        }

        /// <summary>Ends the cooldown for FightNowCost soul; refused without a cooldown or the soul.</summary>
        private void ReqClearArenaCd(Session session, ReqClearArenaCdMessage req)
        {
            Player player = session.Player;
            if (player.ArenaCdEnd > Now && player.Soul >= _seed.arena.fightNowCost)
            {
                player.ArenaCdEnd = Now;
                SpendSoul(player, _seed.arena.fightNowCost);
            }
            SendArenaInfo(session);
        }

        /// <summary>One more fight, at the price for the fights already bought today.</summary>
        private void ReqBuyArenaFightCount(Session session, ReqBuyArenaFightCountMessage req)
        {
            Player player = session.Player;
            int[] costs = _seed.arena.addTimesCost;
            int cost = costs[Math.Min(player.ArenaBuyTimes, costs.Length - 1)];
            if (player.Soul >= cost)
            {
                GetArena(player).LeftCount++;
                player.ArenaBuyTimes++;
                SpendSoul(player, cost);
            }
            SendArenaInfo(session);
        }

        private void ReqArenaDefendLog(Session session, ReqArenaDefendLogMessage req)
        {
            ResArenaDefendLogMessage res = new ResArenaDefendLogMessage();
            res.DefendList = new List<ArenaDefendInfo>(session.Player.Seed.arenaDefendLog);
            session.Send(res);
        }

        /// <summary>
        /// The end of an arena fight against the opponent (the battle's result request calls it):
        /// a fight is used and the cooldown starts; a win takes the opponent's rank if it is better,
        /// and each AwardCondition wins pays the treasure. The client shows the treasure in the arena
        /// panel only, which the fight has closed: it is told when the player enters the arena again.
        /// </summary>
        public void ArenaFightResult(Player player, long opponentId, bool win)
        {
            lock (this)
            {
                ArenaInfo arena = GetArena(player);
                arena.LeftCount = Math.Max(0, arena.LeftCount - 1);
                player.ArenaCdEnd = Now.AddSeconds(_seed.arena.cdTime);
                ArenaOpponentInfo opponent = player.Seed.arenaPlayers.Find(delegate(ArenaOpponentInfo o) { return o.PlayerId == opponentId; });
                if (win && opponent != null && opponent.Rank < arena.Rank)
                {
                    int rank = opponent.Rank;
                    opponent.Rank = arena.Rank;
                    arena.Rank = rank;
                    arena.BestRank = Math.Min(arena.BestRank, rank);
                }
                Session session = FindSession(player);
                if (win && ++player.ArenaWinTimes % _seed.arena.awardCondition == 0)
                {
                    PayReward(player, _seed.arena.award);
                    player.ArenaReward = new List<ItemInfo>(_seed.arena.award);
                }
                if (session != null)
                {
                    SendArenaInfo(session);
                }
            }
        }

        private void SendArenaInfo(Session session)
        {
            Player player = session.Player;
            ResArenaInfoMessage res = new ResArenaInfoMessage();
            res.SelfInfo = GetArena(player);
            res.FightCD = (float)Math.Max(0, (player.ArenaCdEnd - Now).TotalSeconds);
            // The ranking is settled each day at midnight (UTC).
            res.SettleLeftTime = (float)(Now.Date.AddDays(1) - Now).TotalSeconds;
            // The client reads the wins toward the next treasure.
            res.TotalWinTimes = player.ArenaWinTimes % _seed.arena.awardCondition;
            res.BuyTimes = player.ArenaBuyTimes;
            res.FightCharacterList = new List<int>();
            for (int i = 0; i < player.Characters.Count && i < 3; i++)
            {
                res.FightCharacterList.Add(player.Characters[i].charId);
            }
            session.Send(res);
        }

        /// <summary>Three of the arena's players ranked above the player (all of them at the top), in turn.</summary>
        private void SendArenaOpponents(Session session)
        {
            Player player = session.Player;
            int rank = GetArena(player).Rank;
            List<ArenaOpponentInfo> above = player.Seed.arenaPlayers.FindAll(delegate(ArenaOpponentInfo o) { return o.Rank < rank; });
            if (above.Count == 0)
            {
                above = new List<ArenaOpponentInfo>(player.Seed.arenaPlayers);
            }
            above.Sort(delegate(ArenaOpponentInfo a, ArenaOpponentInfo b) { return a.Rank.CompareTo(b.Rank); });
            ResArenaOpponentListMessage res = new ResArenaOpponentListMessage();
            res.OpponentList = new List<ArenaOpponentInfo>();
            for (int i = 0; i < 3 && i < above.Count; i++)
            {
                res.OpponentList.Add(above[(player.ArenaOpponentIndex + i) % above.Count]);
            }
            session.Send(res);
        }

        #endregion

        /// <summary>Pays a reward's items and tells the player, if online.</summary>
        private void PayReward(Player player, List<ItemInfo> items)
        {
            List<int> changed = new List<int>();
            GiveItems(player, items, changed);
            Session session = FindSession(player);
            if (session != null && changed.Count > 0)
            {
                SendItems(session, changed);
            }
        }

        private Session FindSession(Player player)
        {
            foreach (Account account in _accounts.Values)
            {
                if (account.Session != null && account.Session.Player == player)
                {
                    return account.Session;
                }
            }
            return null;
        }
    }
}
