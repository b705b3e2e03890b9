/// <summary>
/// 查看的其他玩家的信息
/// </summary>
public class ResViewPlayerInfoMessage : Message
{
    public PlayerSyncInfo PlayerInfo { get; set; }
}
