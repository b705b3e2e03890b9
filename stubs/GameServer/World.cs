// Stand-in game server: the accounts and players kept in memory (seeded from GameServerSeed.json)
// and the login jobs, each reply computed from the request and that state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json;

namespace GameServer
{
    public class Account
    {
        public long AccountId;
        /// <summary>The account name, or userId@channel for a channel (SDK) account.</summary>
        public string Key;
        /// <summary>The name the client knows: the account name or the channel user id.</summary>
        public string Name;
        public string Password;
        public bool Banned;
        public List<Player> Players = new List<Player>();
        /// <summary>The session logged in with this account, if any.</summary>
        public Session Session;
        /// <summary>Server of the last game start, for a rapid login back to it; 0 before any.</summary>
        public int LastGameStartServerId;

        public Player FindPlayer(int serverId)
        {
            foreach (Player player in Players)
            {
                if (player.ServerId == serverId)
                {
                    return player;
                }
            }
            return null;
        }
    }

    public partial class Player
    {
        public int ServerId;
        public long PlayerId;
        public string Name;
        public int Level;
        public long CreateTime;
        public int Gold;
        public int Soul;
        public int VipLevel;
        public List<SeedCharacter> Characters = new List<SeedCharacter>();
        public List<int> FinishedLevels = new List<int>();
        /// <summary>The seed the player came from (a blank one for a player made in the game): the areas read their seeded state here.</summary>
        public SeedPlayer Seed = new SeedPlayer();
    }

    public partial class World
    {
        private readonly Seed _seed;
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, string> _loginSigns = new Dictionary<string, string>();
        private readonly Dictionary<string, Action<Session, Message>> _handlers = new Dictionary<string, Action<Session, Message>>();
        private readonly Random _random = new Random();
        private long _nextAccountId = 100001;
        private long _nextPlayerId = 200001;

        /// <summary>The stand-in's clock: the wall clock, or the game's when the host runs it in-process.</summary>
        public Func<DateTime> Clock = () => DateTime.UtcNow;

        private DateTime Now
        {
            get { return Clock(); }
        }

        public World(Seed seed)
        {
            _seed = seed;
            foreach (SeedAccount seedAccount in seed.accounts)
            {
                Account account = CreateAccount(seedAccount.name, seedAccount.name, seedAccount.password);
                account.Banned = seedAccount.banned;
                foreach (SeedPlayer seedPlayer in seedAccount.players)
                {
                    Player player = CreatePlayer(seedPlayer.serverId, seedPlayer.name, seedPlayer.level, seedPlayer.createTime);
                    player.Gold = seedPlayer.gold;
                    player.Soul = seedPlayer.soul;
                    player.VipLevel = seedPlayer.vipLevel;
                    player.Characters.AddRange(seedPlayer.characters);
                    player.FinishedLevels.AddRange(seedPlayer.finishedLevels);
                    player.Seed = seedPlayer;
                    account.Players.Add(player);
                }
            }

            _handlers.Add(typeof(ReqLoginMessage).Name, delegate(Session s, Message m) { ReqLogin(s, (ReqLoginMessage)m); });
            _handlers.Add(typeof(ReqPlatFormLoginMessage).Name, delegate(Session s, Message m) { ReqPlatFormLogin(s, (ReqPlatFormLoginMessage)m); });
            _handlers.Add(typeof(ReqServerInfoMessage).Name, delegate(Session s, Message m) { ReqServerInfo(s); });
            _handlers.Add(typeof(ReqCreatePlayerMessage).Name, delegate(Session s, Message m) { ReqCreatePlayer(s, (ReqCreatePlayerMessage)m); });
            // Each area's requests, in its own file (World.<Area>.cs).
            AddMainSceneHandlers();
            AddUpdateHandlers();
            AddBattleHandlers();
            AddTitleHandlers();
            AddArchiveArenaHandlers();
            AddRechargeHandlers();
            AddExploreHandlers();
        }

        partial void AddMainSceneHandlers();
        partial void AddUpdateHandlers();
        partial void AddBattleHandlers();
        partial void AddTitleHandlers();
        partial void AddArchiveArenaHandlers();
        partial void AddRechargeHandlers();
        partial void AddExploreHandlers();

        /// <summary>Adds the handler of the request type T.</summary>
        private void On<T>(Action<Session, T> handler) where T : Message
        {
            _handlers.Add(typeof(T).Name, delegate(Session s, Message m) { handler(s, (T)m); });
        }

        /// <summary>Runs the handler of the request; a request without one is logged and ignored.</summary>
        public void Handle(Session session, Message msg)
        {
            lock (this)
            {
                Action<Session, Message> handler;
                if (!_handlers.TryGetValue(msg.GetType().Name, out handler))
                {
                    Console.WriteLine("[GameServer] unhandled request " + msg.GetType().Name);
                    return;
                }
                handler(session, msg);
            }
        }

        public void OnSessionClosed(Session session)
        {
            lock (this)
            {
                if (session.Account != null && session.Account.Session == session)
                {
                    session.Account.Session = null;
                }
            }
        }

        /// <summary>The account with this name or userId@channel key, or null.</summary>
        public Account FindAccount(string key)
        {
            lock (this)
            {
                Account account;
                _accounts.TryGetValue(key, out account);
                return account;
            }
        }

        #region HTTP side

        /// <summary>The server list (ServerListInfo JSON), every server at 127.0.0.1:tcpPort.</summary>
        public string GetServerList(int tcpPort)
        {
            ServerListInfo info = new ServerListInfo();
            info.version = _seed.listVersion;
            info.serverGroupList = new List<ServerGroupInfo>();
            foreach (SeedGroup seedGroup in _seed.groups)
            {
                ServerGroupInfo group = new ServerGroupInfo();
                group.id = seedGroup.id;
                group.name = seedGroup.name;
                group.type = seedGroup.type;
                group.serverList = new List<ServerInfo>();
                foreach (int serverId in seedGroup.servers)
                {
                    SeedServer seedServer = FindServer(serverId);
                    ServerInfo server = new ServerInfo();
                    server.id = seedServer.id;
                    server.name = seedServer.name;
                    server.no = seedServer.no;
                    server.ip = "127.0.0.1";
                    server.port = tcpPort;
                    server.state = (byte)seedServer.state;
                    group.serverList.Add(server);
                }
                info.serverGroupList.Add(group);
            }
            return JsonConvert.SerializeObject(info);
        }

        public string GetAnnouncement()
        {
            return _seed.announcement ?? string.Empty;
        }

        /// <summary>
        /// The channel login check: any non-empty user id passes and gets a login sign, which the
        /// platform login to the game server must carry.
        /// </summary>
        public string CheckPlatformLogin(NameValueCollection form)
        {
            string userId = form["userId"];
            Dictionary<string, object> reply = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(userId))
            {
                reply.Add("code", 1);
                reply.Add("msg", "empty userId");
                return JsonConvert.SerializeObject(reply);
            }
            string sign;
            lock (this)
            {
                sign = _random.Next().ToString("x8") + _random.Next().ToString("x8");
                _loginSigns[userId] = sign;
            }
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("uid", userId);
            data.Add("loginSign", sign);
            data.Add("time", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            reply.Add("code", 0);
            reply.Add("msg", string.Empty);
            reply.Add("data", data);
            return JsonConvert.SerializeObject(reply);
        }

        /// <summary>The players of the channel account (account, channelKey), as a JSON text in data.</summary>
        public string GetLastServers(NameValueCollection form)
        {
            List<ServerPlayerShortInfo> list = new List<ServerPlayerShortInfo>();
            lock (this)
            {
                // After a rapid login the client's user id is the account id.
                Account account = FindPlatformAccount(form["account"], form["channelKey"]);
                long accountId;
                if (account == null && long.TryParse(form["account"], out accountId))
                {
                    account = FindAccountById(accountId);
                }
                if (account != null)
                {
                    foreach (Player player in account.Players)
                    {
                        ServerPlayerShortInfo info = new ServerPlayerShortInfo();
                        info.serverId = player.ServerId;
                        SeedServer server = FindServer(player.ServerId);
                        info.serverName = server == null ? string.Empty : server.name;
                        info.roleName = player.Name;
                        info.roleLevel = player.Level;
                        info.roleId = player.PlayerId.ToString();
                        list.Add(info);
                    }
                }
            }
            Dictionary<string, object> reply = new Dictionary<string, object>();
            reply.Add("code", 1);
            reply.Add("msg", string.Empty);
            reply.Add("data", JsonConvert.SerializeObject(list));
            return JsonConvert.SerializeObject(reply);
        }

        #endregion

        #region requests

        private void ReqLogin(Session session, ReqLoginMessage req)
        {
            if (string.IsNullOrEmpty(req.Name))
            {
                SendLoginResult(session, LoginResult.AccountOrPasswordInvalid);
                return;
            }
            Account account;
            if (_accounts.TryGetValue(req.Name, out account))
            {
                if (account.Password != (req.Password ?? string.Empty))
                {
                    SendLoginResult(session, LoginResult.AccountOrPasswordInvalid);
                    return;
                }
            }
            else
            {
                account = CreateAccount(req.Name, req.Name, req.Password ?? string.Empty);
            }
            Login(session, account, req.ServerId, req.GameVersion, req.MsgCount);
        }

        private void ReqPlatFormLogin(Session session, ReqPlatFormLoginMessage req)
        {
            string sign;
            if (string.IsNullOrEmpty(req.UserId) || !_loginSigns.TryGetValue(req.UserId, out sign) || sign != req.Token)
            {
                SendLoginResult(session, LoginResult.AccountOrPasswordInvalid);
                return;
            }
            Account account = null;
            long accountId;
            if (req.MsgCount >= 0 && long.TryParse(req.UserId, out accountId))
            {
                account = FindAccountById(accountId);
            }
            if (account == null)
            {
                account = FindPlatformAccount(req.UserId, req.Channel);
            }
            if (account == null)
            {
                account = CreateAccount(req.UserId + "@" + req.Channel, req.UserId, null);
            }
            Login(session, account, req.ServerId, req.GameVersion, req.MsgCount);
        }

        private void Login(Session session, Account account, int serverId, string gameVersion, int msgCount)
        {
            SeedServer server = FindServer(serverId);
            LoginResult result = LoginResult.GameServerLoginSuccess;
            if (account.Banned)
            {
                result = LoginResult.BannedAccount;
            }
            else if (server == null || server.state == (int)ServerState.Stop)
            {
                result = LoginResult.ServerNotOpen;
            }
            else if (!string.IsNullOrEmpty(_seed.minGameVersion) && GameVersion.Compare(gameVersion, _seed.minGameVersion) < 0)
            {
                result = LoginResult.NeedNewVersion;
            }
            else if (_seed.maxOnlinePerServer > 0 && CountOnline(serverId, account) >= _seed.maxOnlinePerServer)
            {
                result = LoginResult.ExceedMaxPlayerCount;
            }
            if (result != LoginResult.GameServerLoginSuccess)
            {
                SendLoginResult(session, result);
                return;
            }

            if (account.Session != null && account.Session != session)
            {
                ResCloseGameServerMessage close = new ResCloseGameServerMessage();
                close.Type = (int)CloseGameServerResult.AccountConflicting;
                account.Session.Send(close);
                account.Session.Close();
            }
            if (session.Account != null && session.Account != account && session.Account.Session == session)
            {
                session.Account.Session = null;
            }
            account.Session = session;
            session.Account = account;
            session.ServerId = serverId;
            session.Player = account.FindPlayer(serverId);

            ResLoginResultMessage res = new ResLoginResultMessage();
            res.IsSuccess = (int)LoginResult.GameServerLoginSuccess - (int)LoginResult.GameServerLoginFailed;
            res.HavePlayer = session.Player == null ? 0 : 1;
            res.Type = msgCount >= 0 && session.Player != null && account.LastGameStartServerId == serverId ? 1 : 0;
            res.AccountId = account.AccountId;
            res.AccountName = account.Name;
            res.CreateTime = session.Player == null ? 0 : session.Player.CreateTime;
            res.GangLeaderAccountName = string.Empty;
            session.Send(res);

            ResAuditStateMessage audit = new ResAuditStateMessage();
            audit.State = _seed.inAudit ? 0 : 1;
            audit.PfList = new List<string>(_seed.asyncLoadChannels);
            audit.CheckSexyChanel = new List<string>(_seed.checkSexyChannels);
            session.Send(audit);

            if (session.Player != null)
            {
                GameStart(session);
            }
        }

        private void ReqServerInfo(Session session)
        {
            SeedServer server = session.Account == null ? null : FindServer(session.ServerId);
            if (server == null)
            {
                Console.WriteLine("[GameServer] server info asked before login");
                return;
            }
            ResServerInfoMessage res = new ResServerInfoMessage();
            res.ServerOpenTime = server.openTime;
            session.Send(res);
        }

        private void ReqCreatePlayer(Session session, ReqCreatePlayerMessage req)
        {
            CreatePlayerResult result = CreatePlayerResult.Success;
            if (session.Account == null || session.Player != null)
            {
                result = CreatePlayerResult.UnknowError;
            }
            else if (!IsLegalName(req.Name))
            {
                result = CreatePlayerResult.IllegalCharacter;
            }
            else if (IsNameTaken(session.ServerId, req.Name))
            {
                result = CreatePlayerResult.ExistName;
            }

            if (result == CreatePlayerResult.Success)
            {
                session.Player = CreatePlayer(session.ServerId, req.Name, 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                session.Player.Characters.AddRange(_seed.startCharacters);
                session.Account.Players.Add(session.Player);
            }
            ResCreatePlayerResultMessage res = new ResCreatePlayerResultMessage();
            res.ErrId = (int)result;
            session.Send(res);

            if (result == CreatePlayerResult.Success)
            {
                GameStart(session);
            }
        }

        /// <summary>The player's state (base info, characters, finished levels), then the game start.</summary>
        private void GameStart(Session session)
        {
            Player player = session.Player;
            session.Account.LastGameStartServerId = session.ServerId;

            ResPlayerBaseInfoMessage info = new ResPlayerBaseInfoMessage();
            info.PlayerInfo = new PlayerBaseInfo();
            info.PlayerInfo.ServerId = player.ServerId;
            info.PlayerInfo.AccountId = session.Account.AccountId;
            info.PlayerInfo.PlayerId = player.PlayerId;
            info.PlayerInfo.PlayerName = player.Name;
            info.PlayerInfo.PlayerLevel = player.Level;
            info.PlayerInfo.Gold = player.Gold;
            info.PlayerInfo.Soul = player.Soul;
            info.PlayerInfo.VipLevel = player.VipLevel;
            info.PlayerInfo.CurCharacterId = player.Characters.Count > 0 ? player.Characters[0].charId : 0;
            session.Send(info);

            ResCharacterListMessage characters = new ResCharacterListMessage();
            characters.CharacterList = new List<CharacterInfos>();
            foreach (SeedCharacter seedCharacter in player.Characters)
            {
                CharacterInfos character = new CharacterInfos();
                character.CharId = seedCharacter.charId;
                character.IsUnlock = true;
                character.StageLevel = seedCharacter.stageLevel;
                character.GrowthLevel = seedCharacter.growthLevel;
                int hogyokuPower;
                player.HogyokuPower.TryGetValue(seedCharacter.charId, out hogyokuPower);
                character.HogyoKuPowerId = hogyokuPower;
                character.EquipInfos = seedCharacter.equips;
                character.SkillInfos = CharacterSkills(seedCharacter.charId);
                character.SoulAbilityInfos = CharacterSoulAbilities(seedCharacter.charId);
                characters.CharacterList.Add(character);
            }
            session.Send(characters);

            ResLevelRecordMessage levels = new ResLevelRecordMessage();
            levels.FinishedLevelList = new List<int>(player.FinishedLevels);
            session.Send(levels);

            // Each area's pushes at game start, in its own file (World.<Area>.cs).
            SendMainScenePushes(session);
            SendBattlePushes(session);
            SendTitlePushes(session);
            SendArchiveArenaPushes(session);
            SendRechargePushes(session);
            SendExplorePushes(session);
            SendUpdatePushes(session);
            session.Send(new ResGameStartMessage());
        }

        partial void SendMainScenePushes(Session session);
        partial void SendBattlePushes(Session session);
        partial void SendTitlePushes(Session session);
        partial void SendArchiveArenaPushes(Session session);
        partial void SendRechargePushes(Session session);
        partial void SendExplorePushes(Session session);
        partial void SendUpdatePushes(Session session);

        #endregion

        private void SendLoginResult(Session session, LoginResult result)
        {
            ResLoginResultMessage res = new ResLoginResultMessage();
            res.IsSuccess = (int)result - (int)LoginResult.GameServerLoginFailed;
            res.AccountName = string.Empty;
            res.GangLeaderAccountName = string.Empty;
            session.Send(res);
        }

        private Account CreateAccount(string key, string name, string password)
        {
            Account account = new Account();
            account.AccountId = _nextAccountId++;
            account.Key = key;
            account.Name = name;
            account.Password = password;
            _accounts.Add(key, account);
            return account;
        }

        private Player CreatePlayer(int serverId, string name, int level, long createTime)
        {
            Player player = new Player();
            player.ServerId = serverId;
            player.PlayerId = _nextPlayerId++;
            player.Name = name;
            player.Level = level;
            player.CreateTime = createTime;
            return player;
        }

        private Account FindAccountById(long accountId)
        {
            foreach (Account account in _accounts.Values)
            {
                if (account.AccountId == accountId)
                {
                    return account;
                }
            }
            return null;
        }

        private Account FindPlatformAccount(string userId, string channel)
        {
            Account account;
            _accounts.TryGetValue(userId + "@" + channel, out account);
            return account;
        }

        private SeedServer FindServer(int serverId)
        {
            foreach (SeedServer server in _seed.servers)
            {
                if (server.id == serverId)
                {
                    return server;
                }
            }
            return null;
        }

        private int CountOnline(int serverId, Account except)
        {
            int count = 0;
            foreach (Account account in _accounts.Values)
            {
                if (account != except && account.Session != null && account.Session.ServerId == serverId)
                {
                    ++count;
                }
            }
            return count;
        }

        private bool IsNameTaken(int serverId, string name)
        {
            foreach (Account account in _accounts.Values)
            {
                Player player = account.FindPlayer(serverId);
                if (player != null && player.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Letters (any script), digits and '_' only.</summary>
        private static bool IsLegalName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
