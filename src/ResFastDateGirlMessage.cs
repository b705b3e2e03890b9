using System.Collections.Generic;

/// <summary>
/// A fast date: the girls dated, their infos and each one's rewards.
/// </summary>
public class ResFastDateGirlMessage : Message
{
    public List<GirlInfo> GirlInfo { get; set; }
    public List<int> GirlIdList { get; set; }
    public List<MopReward> Reward { get; set; }

    public List<GirlInfo> GetGirlInfo()
    {
        return GirlInfo;
    }

    public List<int> GetGirlIdList()
    {
        return GirlIdList;
    }

    public List<MopReward> GetReward()
    {
        return Reward;
    }
}
