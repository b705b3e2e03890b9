/// <summary>
/// The gift-code exchange's result: 0 success, 1 no such code, 2 already taken by the player, 3 its
/// condition not met, 4 taken by another player, 5 expired.
/// </summary>
public class ResExchangeCodeRewardMessage : Message
{
    public int Result { get; set; }
}
