// Stand-in game server: the battle area. A new player gets the starting characters; each
// character's skills and soul abilities come from the seed. The arena fight: the start (the
// opponent's fighters) and the result (a win takes the opponent's better rank), from the
// player's arena state and the seeded opponents, which are sent at game start. A won story level
// is recorded as finished.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>Each character's skills (by character id), sent with the character.</summary>
        public Dictionary<int, List<int>> characterSkills = new Dictionary<int, List<int>>();
        /// <summary>Each character's soul abilities (by character id), at level 1.</summary>
        public Dictionary<int, List<int>> characterSoulAbilities = new Dictionary<int, List<int>>();
        /// <summary>The arena's other fighters, with their ranks.</summary>
        public List<SeedArenaOpponent> arenaOpponents = new List<SeedArenaOpponent>();
    }

    public partial class SeedPlayer
    {
        /// <summary>The player's arena rank; 0 for last place, below every opponent.</summary>
        public int arenaRank;
        /// <summary>Arena fights left today.</summary>
        public int arenaFights;
    }

    public class SeedArenaOpponent
    {
        public long playerId;
        public string name;
        public int level;
        public int rank;
        public List<SeedCharacter> characters = new List<SeedCharacter>();
    }

    public partial class Player
    {
        public int ArenaFightRank;
        public int ArenaFightBestRank;
        public int ArenaFightsLeft;
        public int ArenaFightWins;
    }

    public partial class World
    {
        partial void AddBattleHandlers()
        {
            On<ReqArenaFightMessage>(ReqArenaFight);
            On<ReqArenaFightResultMessage>(ReqArenaFightResult);
            On<ReqLevelResultMessage>(ReqLevelResult);
        }

        /// <summary>The level counts as finished; the record goes back.</summary>
        private void ReqLevelResult(Session session, ReqLevelResultMessage req)
        {
            Player player = session.Player;
            if (!player.FinishedLevels.Contains(req.DifficultId))
            {
                player.FinishedLevels.Add(req.DifficultId);
            }
            ResLevelRecordMessage levels = new ResLevelRecordMessage();
            levels.FinishedLevelList = new List<int>(player.FinishedLevels);
            session.Send(levels);
        }

        partial void SendBattlePushes(Session session)
        {
            Player player = session.Player;
            if (player.ArenaFightRank == 0)
            {
                player.ArenaFightRank = player.Seed.arenaRank > 0 ? player.Seed.arenaRank : _seed.arenaOpponents.Count + 1;
                player.ArenaFightBestRank = player.ArenaFightRank;
                player.ArenaFightsLeft = player.Seed.arenaFights;
            }
            SendArenaState(session);
        }

        private void SendArenaState(Session session)
        {
            Player player = session.Player;
            ResArenaInfoMessage info = new ResArenaInfoMessage();
            info.SelfInfo = new ArenaInfo();
            info.SelfInfo.Rank = player.ArenaFightRank;
            info.SelfInfo.BestRank = player.ArenaFightBestRank;
            info.SelfInfo.LeftCount = player.ArenaFightsLeft;
            info.TotalWinTimes = player.ArenaFightWins;
            info.FightCharacterList = new List<int>();
            for (int i = 0; i < player.Characters.Count && i < 3; ++i)
            {
                info.FightCharacterList.Add(player.Characters[i].charId);
            }
            session.Send(info);

            // The three opponents ranked just above the player.
            ResArenaOpponentListMessage list = new ResArenaOpponentListMessage();
            list.OpponentList = new List<ArenaOpponentInfo>();
            List<SeedArenaOpponent> above = _seed.arenaOpponents.FindAll(o => o.rank < player.ArenaFightRank);
            above.Sort((a, b) => b.rank.CompareTo(a.rank));
            for (int i = 0; i < above.Count && i < 3; ++i)
            {
                SeedArenaOpponent opponent = above[i];
                ArenaOpponentInfo opponentInfo = new ArenaOpponentInfo();
                opponentInfo.PlayerId = opponent.playerId;
                opponentInfo.PlayerName = opponent.name;
                opponentInfo.PlayerLevel = opponent.level;
                opponentInfo.Rank = opponent.rank;
                opponentInfo.GangName = string.Empty;
                opponentInfo.OppoCharacterInfos = new List<ArenaFightCharacterInfo>();
                foreach (SeedCharacter character in opponent.characters)
                {
                    ArenaFightCharacterInfo characterInfo = new ArenaFightCharacterInfo();
                    characterInfo.CharacterId = character.charId;
                    characterInfo.CharacterStageLevel = character.stageLevel;
                    characterInfo.GrowthLevel = character.growthLevel;
                    opponentInfo.OppoCharacterInfos.Add(characterInfo);
                }
                list.OpponentList.Add(opponentInfo);
            }
            session.Send(list);
        }

        private SeedArenaOpponent FindArenaOpponent(long playerId)
        {
            return _seed.arenaOpponents.Find(o => o.playerId == playerId);
        }

        /// <summary>Refused (1) without fights left or for an unknown opponent.</summary>
        private void ReqArenaFight(Session session, ReqArenaFightMessage req)
        {
            SeedArenaOpponent opponent = FindArenaOpponent(req.OpponentId);
            ResArenaFightMessage res = new ResArenaFightMessage();
            res.OpponentId = req.OpponentId;
            res.EnemyList = new List<CharacterInfos>();
            if (opponent == null || session.Player.ArenaFightsLeft <= 0)
            {
                res.ReturnInfo = 1;
                session.Send(res);
                return;
            }
            foreach (SeedCharacter character in opponent.characters)
            {
                CharacterInfos info = new CharacterInfos();
                info.CharId = character.charId;
                info.IsUnlock = true;
                info.StageLevel = character.stageLevel;
                info.GrowthLevel = character.growthLevel;
                info.SkillInfos = CharacterSkills(character.charId);
                res.EnemyList.Add(info);
            }
            session.Send(res);
        }

        /// <summary>A fight is used up; a win over a better-ranked opponent swaps the two ranks.</summary>
        private void ReqArenaFightResult(Session session, ReqArenaFightResultMessage req)
        {
            Player player = session.Player;
            SeedArenaOpponent opponent = FindArenaOpponent(req.OpponentId);
            if (opponent == null || player.ArenaFightsLeft <= 0)
            {
                return;
            }
            --player.ArenaFightsLeft;
            if (req.IsWin)
            {
                ++player.ArenaFightWins;
                if (opponent.rank < player.ArenaFightRank)
                {
                    int rank = opponent.rank;
                    opponent.rank = player.ArenaFightRank;
                    player.ArenaFightRank = rank;
                    if (rank < player.ArenaFightBestRank)
                    {
                        player.ArenaFightBestRank = rank;
                    }
                }
            }
            SendArenaState(session);
        }

        /// <summary>The character's skills as the client takes them.</summary>
        private List<SkillInfo> CharacterSkills(int charId)
        {
            List<SkillInfo> skills = new List<SkillInfo>();
            List<int> ids;
            if (_seed.characterSkills.TryGetValue(charId, out ids))
            {
                foreach (int id in ids)
                {
                    SkillInfo skill = new SkillInfo();
                    skill.SkillId = id;
                    skills.Add(skill);
                }
            }
            return skills;
        }

        private List<SoulAbilityInfo> CharacterSoulAbilities(int charId)
        {
            List<SoulAbilityInfo> abilities = new List<SoulAbilityInfo>();
            List<int> ids;
            if (_seed.characterSoulAbilities.TryGetValue(charId, out ids))
            {
                foreach (int id in ids)
                {
                    SoulAbilityInfo ability = new SoulAbilityInfo();
                    ability.Id = id;
                    ability.SoulAbilityLevel = 1;
                    abilities.Add(ability);
                }
            }
            return abilities;
        }
    }
}
