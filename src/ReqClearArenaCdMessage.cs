/// <summary>
/// Pays ArenaSetting.FightNowCost soul to end the fight cooldown; answered with
/// ResArenaInfoMessage.
/// </summary>
public class ReqClearArenaCdMessage : Message
{
}
