/*
 * Server list made of a version string and the groups of servers it contains.
 */
using System.Collections.Generic;

/// <summary>
/// 服务器列表信息
/// </summary>
public struct ServerListInfo
{
    public string version;
    public List<ServerGroupInfo> serverGroupList;
}
