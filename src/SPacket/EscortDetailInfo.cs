using System.Collections.Generic;

namespace SPacket
{
    /// <summary>
    /// The player's escort: stars, refresh prices, free refreshes left, the trip's length (seconds),
    /// the reward ratio (ten-thousandths), the trips and robs left and the cargoes on offer.
    /// </summary>
    public class EscortDetailInfo
    {
        public int StarNum { get; set; }
        public int AllStartCost { get; set; }
        public int OnceCost { get; set; }
        public int FreeTimes { get; set; }
        public int TotalTime { get; set; }
        public int RewardRatio { get; set; }
        public int EscortTimes { get; set; }
        public int RobTimes { get; set; }
        public List<EscortRewardBase> RewardBase { get; set; }

        public List<EscortRewardBase> GetRewardBase()
        {
            return RewardBase;
        }
    }
}
