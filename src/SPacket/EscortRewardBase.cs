namespace SPacket
{
    /// <summary>
    /// One cargo of the escort: its system (a SystemType), the reward item and its base count.
    /// </summary>
    public class EscortRewardBase
    {
        public int System { get; set; }
        public int RewardId { get; set; }
        public int RewardNum { get; set; }
    }
}
