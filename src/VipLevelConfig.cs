using UnityEngine;

[System.Serializable]
public class VipLevelConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _giftTitle;
    [SerializeField]
    private Gift[] _giftItem;
    [SerializeField]
    private int _vipTitle;

    public int Id
    {
        get { return _id; }
    }

    /// <summary>
    /// Text id of the gift's name.
    /// </summary>
    public int GiftTitle
    {
        get { return _giftTitle; }
    }

    public Gift[] GiftItem
    {
        get { return _giftItem; }
    }

    /// <summary>
    /// The title the gift gives, 0 for none.
    /// </summary>
    public int VipTitle
    {
        get { return _vipTitle; }
    }
}
