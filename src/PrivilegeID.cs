/// <summary>
/// VIP privileges; the value is PrivilegeInfo.Id as the server sends it.
/// </summary>
public enum PrivilegeID
{
    RechargeBingoTimes = 1,     //完美充值次数
    LotterySpecial = 2,         //金宝箱抽奖
}
