// Stand-in game server: the main scene's part of the state: the other players of the server shown
// in each player's main scene, chat lines and whispers, friends and blacklists, and level-ups.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>The characters a player made in the game starts with (the one it shows first).</summary>
        public List<SeedCharacter> startCharacters = new List<SeedCharacter>();
    }

    public partial class SeedPlayer
    {
        /// <summary>The player's running limit-time challenges (id, seconds left at game start).</summary>
        public List<LimitTimeChallengeInfo> limitTimeChallenges = new List<LimitTimeChallengeInfo>();
        /// <summary>The title the player wears in the others' main scene (0: none), and its level.</summary>
        public int titleId;
        public int titleLevel;
        /// <summary>The knife the player shows there (skin * 10000 + knife stage; 0: none).</summary>
        public int knifeId;
    }

    public partial class Player
    {
        /// <summary>The player's friends and blacklist, by player id; a player is on one at a time.</summary>
        public List<long> FriendsList = new List<long>();
        public List<long> BlackList = new List<long>();
    }

    public partial class World
    {
        partial void AddMainSceneHandlers()
        {
            On<ReqMainScenePlayersMessage>(ReqMainScenePlayers);
            On<ReqChatMessage>(ReqChat);
            On<ReqAddRelationshipMessage>(ReqAddRelationship);
        }

        /// <summary>
        /// The player's limit-time challenges, friends and blacklist; a player starting the game
        /// joins the main scene of the others on the server.
        /// </summary>
        partial void SendMainScenePushes(Session session)
        {
            ResLimitTimeChallengeInfoMessage challenges = new ResLimitTimeChallengeInfoMessage();
            challenges.Challenges = session.Player.Seed.limitTimeChallenges;
            session.Send(challenges);
            ResRelationshipListMessage relationships = new ResRelationshipListMessage();
            relationships.FriendsList = new List<long>(session.Player.FriendsList);
            relationships.BlackList = new List<long>(session.Player.BlackList);
            session.Send(relationships);
            foreach (Session other in OnlineSessions(session.ServerId))
            {
                if (other != session)
                {
                    other.Send(MainScenePlayers(other));
                }
            }
        }

        /// <summary>Sets the player's level and tells the client, as a level-up does.</summary>
        public void SetLevel(Player player, int level)
        {
            lock (this)
            {
                player.Level = level;
                SendAttribute(player, PlayerAttributeType.Level, level);
            }
        }

        private void ReqMainScenePlayers(Session session, ReqMainScenePlayersMessage req)
        {
            if (session.Player != null)
            {
                session.Send(MainScenePlayers(session));
            }
        }

        /// <summary>
        /// A chat line goes to every player online on the sender's server; a whisper to the named
        /// player alone (and back to the sender).
        /// </summary>
        private void ReqChat(Session session, ReqChatMessage req)
        {
            if (session.Player == null || string.IsNullOrEmpty(req.Content))
            {
                return;
            }
            ResChatMessage res = new ResChatMessage();
            res.PlayerName = session.Player.Name;
            res.Content = req.Content;
            foreach (Session other in OnlineSessions(session.ServerId))
            {
                if (string.IsNullOrEmpty(req.WhisperPlayerName) || other == session || other.Player.Name == req.WhisperPlayerName)
                {
                    other.Send(res);
                }
            }
        }

        /// <summary>
        /// Adds the player to the friends or the blacklist, taking him off the other; refused when
        /// he is on it already or the list is full.
        /// </summary>
        private void ReqAddRelationship(Session session, ReqAddRelationshipMessage req)
        {
            if (session.Player == null)
            {
                return;
            }
            bool isBlack = req.Type == (int)RelationshipType.BlackList;
            List<long> list = isBlack ? session.Player.BlackList : session.Player.FriendsList;
            ResAddRelationshipMessage res = new ResAddRelationshipMessage();
            res.Type = req.Type;
            res.PlayerId = req.PlayerId;
            if (list.Contains(req.PlayerId))
            {
                res.Result = (int)AddRelationshipResult.AlreadyExist;
            }
            else if (list.Count >= FriendMgr.MAX_RELATIONSHIP_COUNT)
            {
                res.Result = (int)AddRelationshipResult.ExceedMaxCount;
            }
            else
            {
                (isBlack ? session.Player.FriendsList : session.Player.BlackList).Remove(req.PlayerId);
                list.Add(req.PlayerId);
                res.Result = (int)AddRelationshipResult.Success;
            }
            session.Send(res);
        }

        /// <summary>The players of the session's server other than its own, online or not.</summary>
        private ResMainScenePlayersMessage MainScenePlayers(Session session)
        {
            ResMainScenePlayersMessage res = new ResMainScenePlayersMessage();
            res.Players = new List<PlayerSyncInfo>();
            foreach (Account account in _accounts.Values)
            {
                Player player = account.FindPlayer(session.ServerId);
                if (player == null || player == session.Player || player.Characters.Count == 0)
                {
                    continue;
                }
                PlayerSyncInfo info = new PlayerSyncInfo();
                info.PlayerId = player.PlayerId;
                info.PlayerName = player.Name;
                info.PlayerLevel = player.Level;
                info.VipLevel = player.VipLevel;
                info.TitleId = player.Seed.titleId;
                info.TitleLevel = player.Seed.titleLevel;
                info.KnifeId = player.Seed.knifeId;
                info.OfflineTime = account.Session != null && account.Session.Player == player ? -1 : 0;
                List<CharacterSyncInfo> characters = new List<CharacterSyncInfo>();
                foreach (SeedCharacter seedCharacter in player.Characters)
                {
                    CharacterSyncInfo character = new CharacterSyncInfo();
                    character.CharacterId = seedCharacter.charId;
                    character.StageLevel = seedCharacter.stageLevel;
                    character.GrowthLevel = seedCharacter.growthLevel;
                    characters.Add(character);
                    info.Fighting += seedCharacter.fightPower;
                }
                info.SetCharacterSyncInfo(characters);
                res.Players.Add(info);
            }
            return res;
        }

        /// <summary>The sessions whose player is in the game on the server.</summary>
        private List<Session> OnlineSessions(int serverId)
        {
            List<Session> sessions = new List<Session>();
            foreach (Account account in _accounts.Values)
            {
                if (account.Session != null && account.Session.Player != null && account.Session.ServerId == serverId)
                {
                    sessions.Add(account.Session);
                }
            }
            return sessions;
        }

        /// <summary>Sends the changed player attribute to the player's session, if online.</summary>
        private void SendAttribute(Player player, PlayerAttributeType type, int value)
        {
            foreach (Account account in _accounts.Values)
            {
                if (account.Session != null && account.Session.Player == player)
                {
                    ResPlayerAttributeChangeMessage res = new ResPlayerAttributeChangeMessage();
                    res.AttributeType = (int)type;
                    res.Value = value;
                    account.Session.Send(res);
                }
            }
        }
    }
}
