/// <summary>
/// Draw types. The value is sent to the server (ReqStartLotteryMessage.Type) and is the parameter
/// of the LotteryDiscount activity.
/// </summary>
public enum LotteryType
{
    Gold,       //铜宝箱 单抽
    TenGold,    //铜宝箱 十连
    Soul,       //银宝箱 单抽
    TenSoul,    //银宝箱 十连
    Special,    //金宝箱
}
