/// <summary>
/// What soul is exchanged for; the value is sent to the server.
/// </summary>
public enum ExchangeType
{
    ExchangeGold,       //兑换金币
    ExchangePower,      //兑换体力
}
