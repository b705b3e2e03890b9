/// <summary>
/// 玩家基础信息(登录进入游戏时下发)
/// </summary>
public class ResPlayerBaseInfoMessage : Message
{
    public PlayerBaseInfo PlayerInfo { get; set; }
}
