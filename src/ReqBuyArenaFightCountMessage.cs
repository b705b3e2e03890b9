/// <summary>
/// Buys one more fight at ArenaMgr.AddTimesCost soul; answered with ResArenaInfoMessage.
/// </summary>
public class ReqBuyArenaFightCountMessage : Message
{
}
