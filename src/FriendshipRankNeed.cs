/// <summary>
/// 羁绊激活条件: 角色已解锁且阶级不低于rank
/// </summary>
[System.Serializable]
public struct FriendshipRankNeed
{
    public int characterId;
    public int rank;
}
