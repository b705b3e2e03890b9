// Stand-in game server: the seed data (servers, groups, accounts) read from GameServerSeed.json.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>Version of the server list: clients whose version is not below it see only the review group.</summary>
        public string listVersion;
        /// <summary>Clients below this version get NeedNewVersion; empty for no check.</summary>
        public string minGameVersion;
        public string announcement;
        public bool inAudit;
        public List<string> asyncLoadChannels = new List<string>();
        public List<string> checkSexyChannels = new List<string>();
        /// <summary>More logged-in sessions on one server get ExceedMaxPlayerCount; 0 for no limit.</summary>
        public int maxOnlinePerServer;
        public List<SeedServer> servers = new List<SeedServer>();
        public List<SeedGroup> groups = new List<SeedGroup>();
        public List<SeedAccount> accounts = new List<SeedAccount>();
    }

    public class SeedServer
    {
        public int id;
        public string name;
        public int no;
        /// <summary>A ServerState: 0 normal, 1 busy, 2 stopped (logins get ServerNotOpen).</summary>
        public int state;
        public long openTime;
    }

    public class SeedGroup
    {
        public int id;
        public string name;
        /// <summary>A ServerGroupType.</summary>
        public int type;
        public List<int> servers = new List<int>();
    }

    public class SeedAccount
    {
        public string name;
        public string password;
        public bool banned;
        public List<SeedPlayer> players = new List<SeedPlayer>();
    }

    public partial class SeedPlayer
    {
        public int serverId;
        public string name;
        public int level;
        public long createTime;
        public int gold;
        public int soul;
        public int vipLevel;
        public List<SeedCharacter> characters = new List<SeedCharacter>();
        /// <summary>Finished story levels, as difficulty ids (level id * 10 + difficulty).</summary>
        public List<int> finishedLevels = new List<int>();
    }

    public class SeedCharacter
    {
        public int charId;
        public int stageLevel;
        public int growthLevel;
        /// <summary>The character's fight power; other players see the sum of a player's.</summary>
        public int fightPower;
        public List<EquipInfo> equips = new List<EquipInfo>();
    }
}
