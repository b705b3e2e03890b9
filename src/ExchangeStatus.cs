/// <summary>
/// Results of an exchange request; only Success means a request went out.
/// </summary>
public enum ExchangeStatus
{
    Success,            //已发送兑换请求
    TimesNotEnough,     //兑换次数不足
    SoulNotEnough,      //元宝不足
    LevelNotRequire,    //等级不足
}
