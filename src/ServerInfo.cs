/*
 * Plain data holders filled by JsonMapper from the downloaded server list and the cached
 * last-account file, and written back as JSON; AccountServerInfo also keeps the recent roles,
 * newest first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerInfo
{
    public int id;
    public string name;
    public int no;
    public string ip;
    public int port;
    public byte state;
}

public class ServerGroupInfo
{
    public int id;
    public string name;
    public int type;
    public List<ServerInfo> serverList;
}

public class AccountServerInfo
{
	// 完整的账号为 userId@channel
    public string userId;
	// 渠道
    public string channel;
    public string password;
	// 该账号最近登陆角色
    public List<ServerPlayerShortInfo> lastServerList;
    public AccountServerInfo()
    {
        // Built empty so that a fresh instance, used when no cache exists, can be counted and
        // cleared without null checks.
        lastServerList = new List<ServerPlayerShortInfo>();
    }

    public void UpdateLastPlayerInfo(int serverId,string serverName, long playerId, string playerName, int playerLevel)
    {
        for (int i = 0; i < lastServerList.Count; i++)
        {
            if (serverId == lastServerList[i].serverId)
            {
                lastServerList.RemoveAt(i);
            }
        }
		
		ServerPlayerShortInfo info = new ServerPlayerShortInfo();

		info.serverId = serverId;
		info.serverName = serverName;
		info.roleName = playerName;
		info.roleLevel = playerLevel;
		info.roleId = playerId.ToString();

		// Index 0 holds the newest role, which InitCurrentServer reads to pick the starting
		// server.
		lastServerList.Insert (0, info);
    }
}

public class ServerPlayerShortInfo
{
    public int serverId;
    public string serverName;
    public string roleName;
    public int roleLevel;
    public string roleId;
}
