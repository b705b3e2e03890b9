// Stand-in game server: the battle area. A new player gets the starting characters; each
// character's skills and soul abilities come from the seed. The arena fight: the start (the
// opponent's fighters) and the result, on the player's arena state (World.ArchiveArena.cs). A won
// story level is recorded as finished. A won destiny fight gives its reward.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>Each character's skills (by character id), sent with the character.</summary>
        public Dictionary<int, List<int>> characterSkills = new Dictionary<int, List<int>>();
        /// <summary>Each character's soul abilities (by character id), at level 1.</summary>
        public Dictionary<int, List<int>> characterSoulAbilities = new Dictionary<int, List<int>>();
    }

    public partial class Player
    {
        /// <summary>The player's next destiny fight.</summary>
        public int DestinyFightId = 1;
    }

    public partial class World
    {
        // The destiny fights as the design table holds them: each fight's reward item and count.
        private static readonly Dictionary<int, int[]> DESTINY_REWARDS = new Dictionary<int, int[]> { { 1, new[] { 2001, 5 } }, { 2, new[] { 2003, 5 } } };

        partial void AddBattleHandlers()
        {
            On<ReqArenaFightMessage>(ReqArenaFight);
            On<ReqArenaFightResultMessage>(ReqArenaFightResult);
            On<ReqLevelResultMessage>(ReqLevelResult);
            On<ReqDestinyFightResultMessage>(ReqDestinyFightResult);
        }

        partial void SendBattlePushes(Session session)
        {
            SendDestiny(session);
        }

        private static void SendDestiny(Session session)
        {
            ResDestinyInfoMessage res = new ResDestinyInfoMessage();
            res.FightId = session.Player.DestinyFightId;
            session.Send(res);
        }

        /// <summary>A won fight gives its reward; the player's next fight is the one after it
        /// (the last fight stays the next once won).</summary>
        private void ReqDestinyFightResult(Session session, ReqDestinyFightResultMessage req)
        {
            Player player = session.Player;
            int[] reward;
            if (req.IsWin && req.FightId == player.DestinyFightId && DESTINY_REWARDS.TryGetValue(req.FightId, out reward))
            {
                AddItem(player, reward[0], reward[1]);
                SendItems(session, new List<int> { reward[0] });
                if (DESTINY_REWARDS.ContainsKey(req.FightId + 1))
                {
                    player.DestinyFightId = req.FightId + 1;
                }
            }
            SendDestiny(session);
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

        /// <summary>Refused (1) without fights left or for an unknown opponent.</summary>
        private void ReqArenaFight(Session session, ReqArenaFightMessage req)
        {
            ArenaOpponentInfo opponent = FindArenaOpponent(session.Player, req.OpponentId);
            ResArenaFightMessage res = new ResArenaFightMessage();
            res.OpponentId = req.OpponentId;
            res.EnemyList = new List<CharacterInfos>();
            if (opponent == null || GetArena(session.Player).LeftCount <= 0)
            {
                res.ReturnInfo = 1;
                session.Send(res);
                return;
            }
            foreach (ArenaFightCharacterInfo character in opponent.OppoCharacterInfos)
            {
                CharacterInfos info = new CharacterInfos();
                info.CharId = character.CharacterId;
                info.IsUnlock = true;
                info.StageLevel = character.CharacterStageLevel;
                info.GrowthLevel = character.GrowthLevel;
                info.SkillInfos = CharacterSkills(character.CharacterId);
                res.EnemyList.Add(info);
            }
            session.Send(res);
        }

        /// <summary>The fight's end goes to the arena's state (a fight used, the rank won).</summary>
        private void ReqArenaFightResult(Session session, ReqArenaFightResultMessage req)
        {
            if (FindArenaOpponent(session.Player, req.OpponentId) != null && GetArena(session.Player).LeftCount > 0)
            {
                ArenaFightResult(session.Player, req.OpponentId, req.IsWin);
            }
        }

        private static ArenaOpponentInfo FindArenaOpponent(Player player, long playerId)
        {
            return player.Seed.arenaPlayers.Find(o => o.PlayerId == playerId);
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
