// Stand-in game server: the explore area's part (explore, pets, training, reactor), each reply
// computed from the request and the player's state, which keeps what changes.
using System.Collections.Generic;
using SPacket;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>Other players' carts on the escort road.</summary>
        public List<SeedEscortCart> escortCarts = new List<SeedEscortCart>();
    }

    public class SeedEscortCart
    {
        public long playerId;
        public string name;
        public int characterId;
        public int system;
        public int star;
        public int elapsed;
        public List<int> team = new List<int>();
    }

    public partial class SeedPlayer
    {
        public List<int> soulResonances = new List<int>();
        public int petLevel = 1;
        /// <summary>The hot spring: the characters met there, and whether the player bathes.</summary>
        public List<int> springMet = new List<int>();
        public bool springBuff;
    }

    public partial class Player
    {
        public PetDataBean Pet;
        public List<int> PetEquippedSkills = new List<int>();
        public int ExploreChallengeTimes = EXPLORE_DAILY_TIMES;
        public int ExploreBoughtTimes;
        public int ExploreLevelId;
        /// <summary>Seconds left of the explore season when the player logs in.</summary>
        public int ExploreLessTime = EXPLORE_SEASON_TIME;
        public int ExploreSkipTimes;
        public bool ExploreLastLevelFinish;
        /// <summary>An explore fight started and not yet ended by its hp syncs.</summary>
        public bool ExploreFighting;
        public List<int> ExploreTeam = new List<int>();
        public List<int> ExploredLevels = new List<int>();
        /// <summary>Each team character's hp as the map's last fight synced it, and its full hp: the
        /// highest hp a sync gave, as the map starts the team at full health.</summary>
        public Dictionary<int, int> ExploreLeftHp = new Dictionary<int, int>();
        public Dictionary<int, int> ExploreMaxHp = new Dictionary<int, int>();
        public Dictionary<int, int> HogyokuPower = new Dictionary<int, int>();
        public int DiscoveryStatus;
        public List<int> DiscoveryTeam = new List<int>();
        public List<int> DiscoveryUsedToday = new List<int>();
        public Dictionary<int, GirlInfo> Girls = new Dictionary<int, GirlInfo>();
        /// <summary>When each girl's dating cooldown ends.</summary>
        public Dictionary<int, System.DateTime> GirlCdEnd = new Dictionary<int, System.DateTime>();
        /// <summary>A privilege card, which fast dating needs; none unless a test gives one.</summary>
        public bool HasPrivilegeCard;
        public EscortDetailInfo Escort;
        public EscortPlayerInfo EscortCart;
        public List<int> EscortTeam = new List<int>();
        /// <summary>The cart being robbed, and the carts the player has robbed.</summary>
        public long EscortRobbing;
        public List<long> EscortRobbed = new List<long>();

        public const int EXPLORE_DAILY_TIMES = 2;
        public const int EXPLORE_SEASON_TIME = 3600;
    }

    public partial class World
    {
        // The pet's table: foods, their satiety, the daily caps and the exp of each level.
        private const int PET_FREE_FOOD = 5201;
        private const int PET_PAY_FOOD = 5202;
        private const int PET_FREE_SATIETY = 10;
        private const int PET_PAY_SATIETY = 20;
        private const int PET_FREE_DAILY = 100;
        private const int PET_PAY_DAILY = 400;
        private const int PET_SUM_DAILY = 500;
        private const int PET_MAX_LEVEL = 10;
        private const int PET_LEVEL_EXP = 50;
        private static readonly int[] PET_SKILL_LEVELS = { 1, 3, 5 };
        // A skill rises a level every PET_SKILL_STEP pet levels after it opens, up to the pet setting's skillMaxLevel.
        private const int PET_SKILL_STEP = 2;
        private const int PET_SKILL_MAX_LEVEL = 2;
        private static readonly int[] PET_BOX_LEVELS = { 1, 5, 8 };
        // The explore lobby: the first level and the price of each bought challenge.
        private const int EXPLORE_FIRST_LEVEL = 1;
        private static readonly int[] EXPLORE_BUY_PRICES = { 50, 100 };
        // The map as the explore tables hold it: each level's next level (0 after the last) and
        // the event of each event level.
        private static readonly Dictionary<int, int> EXPLORE_NEXT_LEVEL = new Dictionary<int, int> { { 1, 2 }, { 2, 3 }, { 3, 0 } };
        private static readonly Dictionary<int, int> EXPLORE_LEVEL_EVENT = new Dictionary<int, int> { { 2, 1 } };
        // The bosses of each fight level (the level's MonsterID): character ids at stage 1.
        private static readonly Dictionary<int, int[]> EXPLORE_LEVEL_BOSSES = new Dictionary<int, int[]> { { 1, new[] { 1001, 1002, 1003 } }, { 3, new[] { 1001, 1002, 1003 } } };
        private const int EXPLORE_SKIP_TIMES = 1;
        // The training table: the items each step takes, by the character's training id.
        // The reactor's recipes: the item made -> its material and how many one takes (as the
        // design table's ItemComposeConfig).
        private static readonly Dictionary<int, int[]> REACTOR_RECIPES = new Dictionary<int, int[]> { { 5402, new[] { 5401, 3 } } };
        private static readonly int[][] HOGYOKU_NEED = { new[] { 5301, 1 }, new[] { 5301, 2 } };

        // The escort's table: the stars, the refresh prices, the trip, and the cargoes (a system and
        // its reward item and count); a star adds a quarter to the reward.
        private const int ESCORT_MAX_STAR = 3;
        private const int ESCORT_ALL_STAR_COST = 100;
        private const int ESCORT_ONCE_COST = 20;
        private const int ESCORT_TIME = 600;
        private const int ESCORT_DAILY_TIMES = 2;
        private const int ESCORT_DAILY_ROBS = 2;
        private const int ESCORT_ROB_LEVEL = 101;
        private static readonly int[][] ESCORT_CARGOES = { new[] { (int)SystemType.Arena, 2001, 100 }, new[] { (int)SystemType.Shop, 2002, 50 } };

        // The girls' table: each girl's default dress, the dating item and its gold, the dates a day
        // and the cooldown after a date (seconds); a dress item gives its dress.
        private static readonly Dictionary<int, int> GIRL_DEFAULT_DRESS = new Dictionary<int, int> { { 1, 1101 }, { 2, 1121 } };
        private static readonly Dictionary<int, int> GIRL_DRESS_GIRL = new Dictionary<int, int> { { 1101, 1 }, { 1102, 1 }, { 1121, 2 } };
        private const int GIRL_DATING_ITEM = 5501;
        private const int GIRL_DATING_GOLD = 100;
        private const int GIRL_DAILY_DATES = 3;
        private const int GIRL_DATING_CD = 60;

        partial void AddExploreHandlers()
        {
            On<ReqStartDiscoveryMessage>(ReqStartDiscovery);
            On<ReqGirlGetGirlMessage>(ReqGirlGetGirl);
            On<ReqGirlDateMessage>(ReqGirlDate);
            On<ReqFastDateGirlMessage>(ReqFastDateGirl);
            On<ReqGirlDressMessage>(ReqGirlDress);
            On<ReqGirlEnableSuitMessage>(ReqGirlEnableSuit);
            On<ReqEscortRefreshStarMessage>(ReqEscortRefreshStar);
            On<ReqEscortStartMessage>(ReqEscortStart);
            On<ReqEscortRobMessage>(ReqEscortRob);
            On<ReqEscortRobResultMessage>(ReqEscortRobResult);
            On<ReqFeedPetMessage>(ReqFeedPet);
            On<ReqUesSkillMessage>(ReqUesSkill);
            On<ReqExploreChangeActorMessage>(ReqExploreChangeActor);
            On<ReqBuyExploreTimesMessage>(ReqBuyExploreTimes);
            On<ReqStartExploreFightMessage>(ReqStartExploreFight);
            On<ReqExploreGiveUpMessage>(ReqExploreGiveUp);
            On<ReqSyncExploreHpMessage>(ReqSyncExploreHp);
            On<ReqExecuteEventMessage>(ReqExecuteEvent);
            On<ReqSkipUpLevelMessage>(ReqSkipUpLevel);
            On<ReqNuclearFusionMessage>(ReqNuclearFusion);
            On<ReqUpGradeMessage>(ReqUpGrade);
        }

        partial void SendExplorePushes(Session session)
        {
            Player player = session.Player;
            if (player.Pet == null)
            {
                player.Pet = new PetDataBean();
                player.Pet.PetLevel = player.Seed.petLevel;
                player.Pet.PetOldLevel = player.Seed.petLevel;
            }
            SendPetTable(session);
            SendPet(session);
            SendExploreBase(session);
            SendExplorePlayer(session);
            SendEscort(session);

            SendDiscovery(session);

            ResHotSpringInfoMessage spring = new ResHotSpringInfoMessage();
            spring.MetCharacterList = new List<int>(player.Seed.springMet);
            spring.HasSpringBuff = player.Seed.springBuff;
            session.Send(spring);

            ResGirlInfoMessage girls = new ResGirlInfoMessage();
            girls.Infos = new List<GirlInfo>(player.Girls.Values);
            session.Send(girls);

            ResSoulResonanceListMessage resonances = new ResSoulResonanceListMessage();
            resonances.SoulResonanceList = player.Seed.soulResonances.ConvertAll(id => new SoulResonanceInfo { Id = id, Level = 1 });
            session.Send(resonances);

            ResPercentageListMessage percentage = new ResPercentageListMessage();
            percentage.TotalPercentageInfo = new List<PercentageInfo>();
            for (int star = 0; star <= 1; ++star)
            {
                PercentageInfo info = new PercentageInfo();
                info.StarNum = star;
                info.Percent = star * 10;
                percentage.TotalPercentageInfo.Add(info);
            }
            session.Send(percentage);
        }

        private static ItemInfo NewItem(int itemId, int count)
        {
            ItemInfo info = new ItemInfo();
            info.ItemId = itemId;
            info.ItemCount = count;
            return info;
        }

        /// <summary>Takes count of the item; false (and nothing taken) when the bag holds fewer.</summary>
        private static bool TakeItem(Player player, int itemId, int count)
        {
            if (ItemCount(player, itemId) < count)
            {
                return false;
            }
            AddItem(player, itemId, -count);
            return true;
        }

        #region pets

        private void SendPetTable(Session session)
        {
            ResPetBoniAllInfoMessage res = new ResPetBoniAllInfoMessage();
            res.PetMaxLevel = PET_MAX_LEVEL;
            res.PetFreeFood = NewItem(PET_FREE_FOOD, PET_FREE_SATIETY);
            res.PetPayFood = NewItem(PET_PAY_FOOD, PET_PAY_SATIETY);
            res.PetFreeDailySatiety = PET_FREE_DAILY;
            res.PetPayDailySatiety = PET_PAY_DAILY;
            res.PetSumDailySatiety = PET_SUM_DAILY;
            res.PetSatietyExchangeExperience = 1;
            res.PetInfo = new List<PetBoniInfo>();
            for (int level = 1; level <= PET_MAX_LEVEL; ++level)
            {
                PetBoniInfo info = new PetBoniInfo();
                info.PetId = level;
                info.PetTexture = 1;
                info.PetNeedExprience = level * PET_LEVEL_EXP;
                info.UpgradeEffect = new List<PetUpgradeEffect>();
                res.PetInfo.Add(info);
            }
            session.Send(res);
        }

        private void SendPet(Session session)
        {
            Player player = session.Player;
            ResPetInfoMessage info = new ResPetInfoMessage();
            info.PetData = player.Pet;
            session.Send(info);

            ResPetSkillAndSkillBoxInfoMessage skills = new ResPetSkillAndSkillBoxInfoMessage();
            skills.SkillInfo = new List<PetSkillInfo>();
            for (int i = 0; i < PET_SKILL_LEVELS.Length; ++i)
            {
                PetSkillInfo skill = new PetSkillInfo();
                skill.SkillId = i + 1;
                skill.ActivateLevel = PET_SKILL_LEVELS[i];
                skill.SkillLevel = PetSkillLevel(player, skill.SkillId);
                skill.UpdateLevel = PET_SKILL_LEVELS[i] + skill.SkillLevel * PET_SKILL_STEP;
                skill.State = player.Pet.PetLevel < PET_SKILL_LEVELS[i] ? 0 : player.PetEquippedSkills.Contains(skill.SkillId) ? 2 : 1;
                skills.SkillInfo.Add(skill);
            }
            skills.SkillBox = new List<SkiiBoxInfo>();
            for (int i = 0; i < PET_BOX_LEVELS.Length; ++i)
            {
                SkiiBoxInfo box = new SkiiBoxInfo();
                box.BoxId = i + 1;
                box.NeedLevel = PET_BOX_LEVELS[i];
                box.IsActive = player.Pet.PetLevel >= PET_BOX_LEVELS[i] ? 1 : 0;
                box.IsEquipment = i < player.PetEquippedSkills.Count ? 1 : 0;
                box.SkillId = i < player.PetEquippedSkills.Count ? player.PetEquippedSkills[i] : 0;
                box.SkillLevel = box.SkillId == 0 ? 0 : PetSkillLevel(player, box.SkillId);
                skills.SkillBox.Add(box);
            }
            session.Send(skills);
        }

        private static int PetSkillLevel(Player player, int skillId)
        {
            int opened = player.Pet.PetLevel - PET_SKILL_LEVELS[skillId - 1];
            return opened < 0 ? 1 : System.Math.Min(1 + opened / PET_SKILL_STEP, PET_SKILL_MAX_LEVEL);
        }

        /// <summary>
        /// Feeds FeedTimes foods (-1: as many as the bag and the daily caps allow), each giving its
        /// satiety as exp; fails when not one food can be given.
        /// </summary>
        private void ReqFeedPet(Session session, ReqFeedPetMessage req)
        {
            Player player = session.Player;
            PetDataBean pet = player.Pet;
            bool free = req.FeedType == 0;
            int food = free ? PET_FREE_FOOD : PET_PAY_FOOD;
            int satiety = free ? PET_FREE_SATIETY : PET_PAY_SATIETY;
            int fed = 0;
            while ((req.FeedTimes < 0 || fed < req.FeedTimes) && pet.PetLevel < PET_MAX_LEVEL
                && pet.DailyAllSatiety + satiety <= PET_SUM_DAILY
                && (free ? pet.FreeDailySatiety + satiety <= PET_FREE_DAILY : pet.PayDailySatiety + satiety <= PET_PAY_DAILY)
                && TakeItem(player, food, 1))
            {
                ++fed;
                pet.DailyAllSatiety += satiety;
                if (free)
                {
                    pet.FreeDailySatiety += satiety;
                }
                else
                {
                    pet.PayDailySatiety += satiety;
                }
                pet.PetExp += satiety;
                while (pet.PetLevel < PET_MAX_LEVEL && pet.PetExp >= pet.PetLevel * PET_LEVEL_EXP)
                {
                    pet.PetExp -= pet.PetLevel * PET_LEVEL_EXP;
                    pet.PetOldLevel = pet.PetLevel;
                    ++pet.PetLevel;
                }
            }
            ResFeedPetResultMessage res = new ResFeedPetResultMessage();
            res.FeedResult = fed > 0 ? 0 : 1;
            session.Send(res);
            if (fed > 0)
            {
                SendItems(session, new List<int> { food });
                SendPet(session);
            }
        }

        /// <summary>UseState 1 equips an unlocked skill into a free active box; 2 takes it off.</summary>
        private void ReqUesSkill(Session session, ReqUesSkillMessage req)
        {
            Player player = session.Player;
            int skillIndex = req.SkillId - 1;
            if (skillIndex < 0 || skillIndex >= PET_SKILL_LEVELS.Length || player.Pet.PetLevel < PET_SKILL_LEVELS[skillIndex])
            {
                return;
            }
            int activeBoxes = 0;
            foreach (int level in PET_BOX_LEVELS)
            {
                activeBoxes += player.Pet.PetLevel >= level ? 1 : 0;
            }
            if (req.UseState == 1 && !player.PetEquippedSkills.Contains(req.SkillId) && player.PetEquippedSkills.Count < activeBoxes)
            {
                player.PetEquippedSkills.Add(req.SkillId);
            }
            else if (req.UseState == 2)
            {
                player.PetEquippedSkills.Remove(req.SkillId);
            }
            SendPet(session);
        }

        #endregion

        #region explore

        private void SendExploreBase(Session session)
        {
            Player player = session.Player;
            ResExploreBaseInfoMessage res = new ResExploreBaseInfoMessage();
            res.LastRoundAcotrList = new List<int>(player.ExploreTeam);
            res.LessTime = player.ExploreLessTime;
            res.ChallengeTimes = player.ExploreChallengeTimes;
            res.BoughtTimes = player.ExploreBoughtTimes;
            session.Send(res);
        }

        /// <summary>The map state: the level reached, the levels done and the team's hp.</summary>
        private void SendExplorePlayer(Session session)
        {
            Player player = session.Player;
            ResExplorePlayerInfoMessage res = new ResExplorePlayerInfoMessage();
            res.LevelId = player.ExploreLevelId;
            res.IsOpenBossCase = 1;
            res.SkipTimes = player.ExploreSkipTimes;
            res.IsLastLevelFinish = player.ExploreLastLevelFinish ? 1 : 0;
            res.ExploredList = new List<int>(player.ExploredLevels);
            res.FightList = new List<CharcaterLeftHpBean>();
            foreach (int charId in player.ExploreTeam)
            {
                CharcaterLeftHpBean hp = new CharcaterLeftHpBean();
                hp.CharacterId = charId;
                int maxHp, leftHp;
                // A character no fight has synced yet is at full health.
                hp.MaxHp = player.ExploreMaxHp.TryGetValue(charId, out maxHp) ? maxHp : 100;
                hp.LeftHp = player.ExploreLeftHp.TryGetValue(charId, out leftHp) ? leftHp : hp.MaxHp;
                hp.PassiveSkills = new List<FightSkillInfo>();
                res.FightList.Add(hp);
            }
            res.BuffTipList = new List<BuffTipBean>();
            res.ExperLevelList = new List<LevelEventInfo>();
            res.BuffLevelList = new List<int>();
            res.BossList = new List<CharcaterLeftHpBean>();
            int[] bosses;
            if (EXPLORE_LEVEL_BOSSES.TryGetValue(player.ExploreLevelId, out bosses) && !player.ExploredLevels.Contains(player.ExploreLevelId))
            {
                foreach (int charId in bosses)
                {
                    CharcaterLeftHpBean boss = new CharcaterLeftHpBean();
                    boss.CharacterId = charId;
                    boss.Stage = 1;
                    boss.GrowthLevel = 1;
                    boss.LeftHp = 100;
                    boss.MaxHp = 100;
                    boss.PassiveSkills = new List<FightSkillInfo>();
                    res.BossList.Add(boss);
                }
            }
            res.BossName = string.Empty;
            session.Send(res);
        }

        /// <summary>Enters the map with the team: takes a challenge, starts at the first level.</summary>
        private void ReqExploreChangeActor(Session session, ReqExploreChangeActorMessage req)
        {
            Player player = session.Player;
            bool ok = player.ExploreChallengeTimes > 0 && req.CharacterList.Count >= 3 && OwnsAll(player, req.CharacterList);
            if (ok)
            {
                --player.ExploreChallengeTimes;
                player.ExploreTeam = new List<int>(req.CharacterList);
                player.ExploreLevelId = EXPLORE_FIRST_LEVEL;
                player.ExploreSkipTimes = EXPLORE_SKIP_TIMES;
                player.ExploreLastLevelFinish = false;
                player.ExploredLevels.Clear();
                player.ExploreLeftHp.Clear();
                player.ExploreMaxHp.Clear();
            }
            ResExploreChangeActorMessage res = new ResExploreChangeActorMessage();
            res.IsSuccess = ok ? 0 : 1;
            session.Send(res);
            if (ok)
            {
                SendExplorePlayer(session);
            }
        }

        private static bool OwnsAll(Player player, List<int> charIds)
        {
            foreach (int charId in charIds)
            {
                if (!player.Characters.Exists(c => c.charId == charId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Buys a challenge at the next price, paid in soul; the new counts come before the reply, which the client reads them on.</summary>
        private void ReqBuyExploreTimes(Session session, ReqBuyExploreTimesMessage req)
        {
            Player player = session.Player;
            bool ok = player.ExploreBoughtTimes < EXPLORE_BUY_PRICES.Length
                && EXPLORE_BUY_PRICES[player.ExploreBoughtTimes] == req.Price && player.Soul >= req.Price;
            if (ok)
            {
                player.Soul -= req.Price;
                ++player.ExploreBoughtTimes;
                ++player.ExploreChallengeTimes;
                SendAttribute(player, PlayerAttributeType.Soul, player.Soul);
                SendExploreBase(session);
            }
            ResBuyExploreTimesMessage res = new ResBuyExploreTimesMessage();
            res.Result = ok ? 0 : 1;
            session.Send(res);
        }

        /// <summary>The fight may start at the current level with members of the team.</summary>
        private void ReqStartExploreFight(Session session, ReqStartExploreFightMessage req)
        {
            Player player = session.Player;
            bool ok = player.ExploreLevelId != 0 && req.FightLevelId == player.ExploreLevelId
                && player.ExploreTeam.Count > 0 && req.CharacterIds.TrueForAll(id => player.ExploreTeam.Contains(id));
            player.ExploreFighting = ok;
            ResStartExploreFightMessage res = new ResStartExploreFightMessage();
            res.Result = ok ? 0 : 1;
            session.Send(res);
        }

        /// <summary>The current level is done: the map moves to its next level.</summary>
        private static void FinishExploreLevel(Player player)
        {
            player.ExploredLevels.Add(player.ExploreLevelId);
            int next = EXPLORE_NEXT_LEVEL[player.ExploreLevelId];
            player.ExploreLastLevelFinish = next == 0;
            if (next != 0)
            {
                player.ExploreLevelId = next;
            }
        }

        /// <summary>
        /// The fight's hp, sent while it runs: all bosses down wins the level, all of the team
        /// down loses it (and the map); the syncs after that end are not the next level's.
        /// </summary>
        private void ReqSyncExploreHp(Session session, ReqSyncExploreHpMessage req)
        {
            Player player = session.Player;
            bool won = req.BossList.TrueForAll(hp => hp.LeftHp <= 0);
            bool lost = req.PlayerList.TrueForAll(hp => hp.LeftHp <= 0);
            if (!player.ExploreFighting)
            {
                return;
            }
            foreach (SyncHp hp in req.PlayerList)
            {
                int maxHp;
                player.ExploreLeftHp[hp.CharId] = hp.LeftHp;
                player.ExploreMaxHp[hp.CharId] = player.ExploreMaxHp.TryGetValue(hp.CharId, out maxHp) ? System.Math.Max(maxHp, hp.LeftHp) : hp.LeftHp;
            }
            if (!won && !lost)
            {
                return;
            }
            player.ExploreFighting = false;
            ResEndExploreFightMessage res = new ResEndExploreFightMessage();
            res.Result = won ? 0 : 1;
            session.Send(res);
            if (won)
            {
                FinishExploreLevel(player);
            }
            else
            {
                player.ExploreLevelId = 0;
            }
            SendExplorePlayer(session);
        }

        /// <summary>Runs the event of the current event level and tells its result.</summary>
        private void ReqExecuteEvent(Session session, ReqExecuteEventMessage req)
        {
            Player player = session.Player;
            int eventId;
            if (req.LevelId != player.ExploreLevelId || !EXPLORE_LEVEL_EVENT.TryGetValue(req.LevelId, out eventId))
            {
                return;
            }
            TipsInfoBean tip = new TipsInfoBean();
            tip.TargetId = eventId;
            tip.TextEffect = 1;
            tip.CleanBuffList = new List<BuffTipBean>();
            tip.ParamOneList = new List<int>();
            tip.ParamTwoList = new List<int>();
            ResEventEeffectTipsInfoMessage res = new ResEventEeffectTipsInfoMessage();
            res.EventEeffectTips = new List<TipsInfoBean> { tip };
            FinishExploreLevel(player);
            SendExplorePlayer(session);
            session.Send(res);
        }

        private void ReqSkipUpLevel(Session session, ReqSkipUpLevelMessage req)
        {
            Player player = session.Player;
            bool ok = req.CurLevelId == player.ExploreLevelId && player.ExploreSkipTimes > 0;
            if (ok)
            {
                --player.ExploreSkipTimes;
                FinishExploreLevel(player);
            }
            ResSkipUpLevelMessage res = new ResSkipUpLevelMessage();
            res.Result = ok ? 0 : 1;
            session.Send(res);
            SendExplorePlayer(session);
        }

        private void ReqExploreGiveUp(Session session, ReqExploreGiveUpMessage req)
        {
            Player player = session.Player;
            player.ExploreLevelId = 0;
            player.ExploreTeam.Clear();
            player.ExploredLevels.Clear();
            SendExplorePlayer(session);
        }

        #endregion

        #region discovery

        private void SendDiscovery(Session session)
        {
            Player player = session.Player;
            ResDiscoveryInfoMessage res = new ResDiscoveryInfoMessage();
            res.Status = player.DiscoveryStatus;
            res.Characters = new List<int>(player.DiscoveryTeam);
            res.TodayUsedCharacters = new List<int>(player.DiscoveryUsedToday);
            session.Send(res);
        }

        /// <summary>Three owned characters not sent today go out on the discovery.</summary>
        private void ReqStartDiscovery(Session session, ReqStartDiscoveryMessage req)
        {
            Player player = session.Player;
            if (player.DiscoveryStatus != 0 || req.Characters.Count != 3 || !OwnsAll(player, req.Characters)
                || req.Characters.Exists(id => player.DiscoveryUsedToday.Contains(id)))
            {
                return;
            }
            player.DiscoveryStatus = 1;
            player.DiscoveryTeam = new List<int>(req.Characters);
            player.DiscoveryUsedToday.AddRange(req.Characters);
            SendDiscovery(session);
        }

        #endregion

        #region girls

        private void SendGirl(Session session, GirlInfo girl)
        {
            ResGirlSingleInfoMessage res = new ResGirlSingleInfoMessage();
            res.Girl = girl;
            session.Send(res);
        }

        /// <summary>Meets a girl of the table not met yet: she comes in her default dress.</summary>
        private void ReqGirlGetGirl(Session session, ReqGirlGetGirlMessage req)
        {
            Player player = session.Player;
            int dress;
            if (player.Girls.ContainsKey(req.GirlId) || !GIRL_DEFAULT_DRESS.TryGetValue(req.GirlId, out dress))
            {
                return;
            }
            GirlInfo girl = new GirlInfo { GirlId = req.GirlId, NowDress = dress, DressIds = new List<int> { dress }, DatingTimes = GIRL_DAILY_DATES };
            player.Girls.Add(req.GirlId, girl);
            SendGirl(session, girl);
        }

        /// <summary>One date: takes a date of the day, the dating item and the gold; raises the mood level.</summary>
        private bool Date(Player player, GirlInfo girl)
        {
            UpdateGirlCd(player, girl);
            if (girl.DatingTimes <= 0 || girl.DatingCD > 0 || player.Gold < GIRL_DATING_GOLD || !TakeItem(player, GIRL_DATING_ITEM, 1))
            {
                return false;
            }
            player.Gold -= GIRL_DATING_GOLD;
            --girl.DatingTimes;
            ++girl.DatingLevel;
            player.GirlCdEnd[girl.GirlId] = Now.AddSeconds(GIRL_DATING_CD);
            UpdateGirlCd(player, girl);
            return true;
        }

        /// <summary>The cooldown's seconds left, as the girl's info tells them.</summary>
        private void UpdateGirlCd(Player player, GirlInfo girl)
        {
            System.DateTime end;
            girl.DatingCD = player.GirlCdEnd.TryGetValue(girl.GirlId, out end) ? System.Math.Max(0, (int)System.Math.Ceiling((end - Now).TotalSeconds)) : 0;
        }

        private void ReqGirlDate(Session session, ReqGirlDateMessage req)
        {
            Player player = session.Player;
            GirlInfo girl;
            if (!player.Girls.TryGetValue(req.GirlId, out girl) || !Date(player, girl))
            {
                return;
            }
            SendItems(session, new List<int> { GIRL_DATING_ITEM });
            SendAttribute(player, PlayerAttributeType.Gold, player.Gold);
            ResGirlDateMessage res = new ResGirlDateMessage();
            res.Girl = girl;
            session.Send(res);
        }

        /// <summary>Dates every girl that can be dated; only with a privilege card.</summary>
        private void ReqFastDateGirl(Session session, ReqFastDateGirlMessage req)
        {
            Player player = session.Player;
            if (!player.HasPrivilegeCard)
            {
                return;
            }
            ResFastDateGirlMessage res = new ResFastDateGirlMessage();
            res.GirlInfo = new List<GirlInfo>();
            res.GirlIdList = new List<int>();
            res.Reward = new List<MopReward>();
            foreach (GirlInfo girl in player.Girls.Values)
            {
                if (Date(player, girl))
                {
                    res.GirlInfo.Add(girl);
                    res.GirlIdList.Add(girl.GirlId);
                    res.Reward.Add(new MopReward { GirlId = girl.GirlId, RewardInfo = new List<ItemInfo>() });
                }
            }
            SendItems(session, new List<int> { GIRL_DATING_ITEM });
            SendAttribute(player, PlayerAttributeType.Gold, player.Gold);
            session.Send(res);
        }

        private void ReqGirlDress(Session session, ReqGirlDressMessage req)
        {
            GirlInfo girl;
            if (session.Player.Girls.TryGetValue(req.GirlId, out girl) && girl.DressIds.Contains(req.NowDress))
            {
                girl.NowDress = req.NowDress;
                SendGirl(session, girl);
            }
        }

        /// <summary>A dress item of the girl gives her the dress.</summary>
        private void ReqGirlEnableSuit(Session session, ReqGirlEnableSuitMessage req)
        {
            Player player = session.Player;
            GirlInfo girl;
            int owner;
            if (!player.Girls.TryGetValue(req.GirlId, out girl) || girl.DressIds.Contains(req.DressId)
                || !GIRL_DRESS_GIRL.TryGetValue(req.DressId, out owner) || owner != req.GirlId || !TakeItem(player, req.DressId, 1))
            {
                return;
            }
            girl.DressIds.Add(req.DressId);
            SendItems(session, new List<int> { req.DressId });
            SendGirl(session, girl);
        }

        #endregion

        #region escort

        private void SendEscort(Session session)
        {
            Player player = session.Player;
            if (player.Escort == null)
            {
                player.Escort = new EscortDetailInfo();
                player.Escort.StarNum = 1;
                player.Escort.AllStartCost = ESCORT_ALL_STAR_COST;
                player.Escort.OnceCost = ESCORT_ONCE_COST;
                player.Escort.FreeTimes = 1;
                player.Escort.TotalTime = ESCORT_TIME;
                player.Escort.EscortTimes = ESCORT_DAILY_TIMES;
                player.Escort.RobTimes = ESCORT_DAILY_ROBS;
                player.Escort.RewardBase = new List<EscortRewardBase>();
                foreach (int[] cargo in ESCORT_CARGOES)
                {
                    player.Escort.RewardBase.Add(new EscortRewardBase { System = cargo[0], RewardId = cargo[1], RewardNum = cargo[2] });
                }
            }
            player.Escort.RewardRatio = 10000 + (player.Escort.StarNum - 1) * 2500;
            ResEscortInfoMessage res = new ResEscortInfoMessage();
            res.Detail = player.Escort;
            res.Players = EscortCarts();
            session.Send(res);
        }

        /// <summary>The carts on the road: the seeded ones and every player's own.</summary>
        private List<EscortPlayerInfo> EscortCarts()
        {
            List<EscortPlayerInfo> carts = new List<EscortPlayerInfo>();
            foreach (SeedEscortCart seed in _seed.escortCarts)
            {
                carts.Add(new EscortPlayerInfo { PlayerID = seed.playerId, PlayerName = seed.name, CharacterId = seed.characterId,
                    System = seed.system, StarNum = seed.star, Elapsed = seed.elapsed, TotalTime = ESCORT_TIME });
            }
            foreach (Account account in _accounts.Values)
            {
                foreach (Player other in account.Players)
                {
                    if (other.EscortCart != null)
                    {
                        carts.Add(other.EscortCart);
                    }
                }
            }
            return carts;
        }

        /// <summary>One star (free while free refreshes last, else for soul), or all stars at once.</summary>
        private void ReqEscortRefreshStar(Session session, ReqEscortRefreshStarMessage req)
        {
            Player player = session.Player;
            EscortDetailInfo escort = player.Escort;
            bool free = req.UpAll == 0 && escort.FreeTimes > 0;
            int cost = req.UpAll == 1 ? escort.AllStartCost : free ? 0 : escort.OnceCost;
            if (escort.StarNum >= ESCORT_MAX_STAR || player.Soul < cost)
            {
                return;
            }
            player.Soul -= cost;
            if (free)
            {
                --escort.FreeTimes;
            }
            escort.StarNum = req.UpAll == 1 ? ESCORT_MAX_STAR : escort.StarNum + 1;
            if (cost > 0)
            {
                SendAttribute(player, PlayerAttributeType.Soul, player.Soul);
            }
            SendEscort(session);
        }

        /// <summary>Sets off with the cargo: the player's cart joins the road.</summary>
        private void ReqEscortStart(Session session, ReqEscortStartMessage req)
        {
            Player player = session.Player;
            EscortDetailInfo escort = player.Escort;
            bool known = escort.RewardBase.Exists(b => b.System == req.System);
            if (!known || escort.EscortTimes <= 0 || player.EscortCart != null || req.Characters.Count == 0 || !OwnsAll(player, req.Characters))
            {
                return;
            }
            --escort.EscortTimes;
            player.EscortTeam = new List<int>(req.Characters);
            player.EscortCart = new EscortPlayerInfo { PlayerID = player.PlayerId, PlayerName = player.Name, CharacterId = req.Characters[0],
                System = req.System, StarNum = escort.StarNum, Elapsed = 0, TotalTime = ESCORT_TIME };
            ResEscortPlayerMessage add = new ResEscortPlayerMessage();
            add.Mode = 0;
            add.Player = player.EscortCart;
            session.Send(add);
            SendEscort(session);
        }

        /// <summary>
        /// Robs another player's cart: a rob is taken, and the fight may start against the cart's
        /// team for a fifth of its cargo.
        /// </summary>
        private void ReqEscortRob(Session session, ReqEscortRobMessage req)
        {
            Player player = session.Player;
            EscortPlayerInfo cart = EscortCarts().Find(c => c.PlayerID == req.PlayerId);
            ResEscortRobMessage res = new ResEscortRobMessage();
            res.PlayerId = req.PlayerId;
            res.Opponents = new List<CharacterInfos>();
            res.Reward = new List<ItemInfo>();
            bool ok = cart != null && cart.PlayerID != player.PlayerId && player.Escort.RobTimes > 0 && OwnsAll(player, req.Characters)
                && !player.EscortRobbed.Contains(cart.PlayerID);
            if (ok)
            {
                --player.Escort.RobTimes;
                player.EscortRobbing = cart.PlayerID;
                res.LevelId = ESCORT_ROB_LEVEL;
                SeedEscortCart seed = _seed.escortCarts.Find(c => c.playerId == cart.PlayerID);
                foreach (int charId in seed != null ? seed.team : new List<int> { cart.CharacterId })
                {
                    CharacterInfos info = new CharacterInfos();
                    info.CharId = charId;
                    info.IsUnlock = true;
                    info.StageLevel = 1;
                    info.GrowthLevel = 1;
                    info.SkillInfos = CharacterSkills(charId);
                    res.Opponents.Add(info);
                }
                res.Reward.Add(RobReward(cart));
            }
            res.Result = ok ? 0 : 1;
            session.Send(res);
        }

        /// <summary>A fifth of the cart's cargo.</summary>
        private static ItemInfo RobReward(EscortPlayerInfo cart)
        {
            int[] cargo = System.Array.Find(ESCORT_CARGOES, c => c[0] == cart.System);
            return NewItem(cargo[1], cargo[2] / 5);
        }

        /// <summary>The rob's fight is over: a win takes the reward, and the cart is robbed.</summary>
        private void ReqEscortRobResult(Session session, ReqEscortRobResultMessage req)
        {
            Player player = session.Player;
            EscortPlayerInfo cart = EscortCarts().Find(c => c.PlayerID == req.PlayerId);
            if (cart == null || player.EscortRobbing != req.PlayerId)
            {
                return;
            }
            player.EscortRobbing = 0;
            if (req.IsWin)
            {
                ItemInfo reward = RobReward(cart);
                AddItem(player, reward.ItemId, reward.ItemCount);
                player.EscortRobbed.Add(cart.PlayerID);
                SendItems(session, new List<int> { reward.ItemId });
            }
        }

        #endregion

        #region reactor and training

        /// <summary>Makes Num of the item from its recipe, when the bag holds the material.</summary>
        private void ReqNuclearFusion(Session session, ReqNuclearFusionMessage req)
        {
            Player player = session.Player;
            int[] recipe;
            REACTOR_RECIPES.TryGetValue(req.ParticleId, out recipe);
            ResNuclearFusionMessage res = new ResNuclearFusionMessage();
            res.Type = req.OperateType;
            bool ok = recipe != null && req.Num > 0 && TakeItem(player, recipe[0], recipe[1] * req.Num);
            List<int> changed = new List<int> { req.ParticleId };
            if (ok)
            {
                changed.Add(recipe[0]);
                AddItem(player, req.ParticleId, req.Num);
            }
            res.ReturnInfo = ok ? 0 : 1;
            res.ItemInfo = NewItem(req.ParticleId, ok ? req.Num : 0);
            if (ok)
            {
                SendItems(session, changed);
            }
            session.Send(res);
        }

        /// <summary>Trains the character one step, taking the step's items.</summary>
        private void ReqUpGrade(Session session, ReqUpGradeMessage req)
        {
            Player player = session.Player;
            int cur;
            player.HogyokuPower.TryGetValue(req.HeroId, out cur);
            bool ok = player.Characters.Exists(c => c.charId == req.HeroId) && cur < HOGYOKU_NEED.Length
                && TakeItem(player, HOGYOKU_NEED[cur][0], HOGYOKU_NEED[cur][1]);
            if (ok)
            {
                player.HogyokuPower[req.HeroId] = cur + 1;
                SendItems(session, new List<int> { HOGYOKU_NEED[cur][0] });
            }
            ResUpGradeResultMessage res = new ResUpGradeResultMessage();
            res.Result = ok ? 0 : 1;
            res.ChracterId = req.HeroId;
            res.HogykuPowerId = ok ? cur + 1 : cur;
            session.Send(res);
        }

        #endregion
    }
}
