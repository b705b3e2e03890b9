/*
 * One friendship level row: its ID, the character ranks it requires and the attributes it grants,
 * all read-only once Unity has deserialized it.
 */
using UnityEngine;

[System.Serializable]
public class FriendshipLevelConfig
{
    [SerializeField]
    private int _iD;
    [SerializeField]
    private FriendshipRankNeed[] _rankNeed;
    [SerializeField]
    private AttributeTypeValueEx[] _attributes;

    public int ID
    {
        get { return _iD; }
    }

    public FriendshipRankNeed[] RankNeed
    {
        get { return _rankNeed; }
    }

    public AttributeTypeValueEx[] Attributes
    {
        get { return _attributes; }
    }
}
