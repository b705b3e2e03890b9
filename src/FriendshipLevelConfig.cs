using UnityEngine;

[System.Serializable]
public class FriendshipLevelConfig
{
    [SerializeField]
    private int _iD;
    [SerializeField]
    private FriendshipRankNeed[] _rankNeed;

    public int ID
    {
        get { return _iD; }
    }

    public FriendshipRankNeed[] RankNeed
    {
        get { return _rankNeed; }
    }
}
