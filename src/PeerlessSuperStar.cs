/// <summary>
/// The warriors mode's super star: the ranked player shown as the team to beat.
/// </summary>
public class PeerlessSuperStar
{
    public TopArenaRankingInfo SuperStar { get; set; }
}
