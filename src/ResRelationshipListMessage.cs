/*
 * Neither list is created here, so each stays null until set.
 */
using System.Collections.Generic;

/// <summary>
/// 好友和黑名单列表(玩家id)
/// </summary>
public class ResRelationshipListMessage : Message
{
    public List<long> FriendsList { get; set; }
    public List<long> BlackList { get; set; }
}
