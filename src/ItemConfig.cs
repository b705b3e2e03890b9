/*
 * One serialized item row, keyed by ItemID in ItemConfigs: a name and a description held as int
 * ids rather than text, a type, a rank, and the systems that drop the item.
 */
using UnityEngine;

[System.Serializable]
public class ItemConfig
{
    [SerializeField]
    private int _itemID;
    [SerializeField]
    private int _itemName;
    [SerializeField]
    private int _itemDescribe;
    /// <summary>
    /// A raw int; the ItemType enum names its values, from None (0) through GirlFashion (4).
    /// </summary>
    [SerializeField]
    private int _itemType;
    [SerializeField]
    private int _itemRank;
    [SerializeField]
    private TargetSystem[] _dropLink;

    public int ItemID
    {
        get { return _itemID; }
    }

    public int ItemName
    {
        get { return _itemName; }
    }

    public int ItemDescribe
    {
        get { return _itemDescribe; }
    }

    public int ItemType
    {
        get { return _itemType; }
    }

    public int ItemRank
    {
        get { return _itemRank; }
    }

    /// <summary>
    /// The systems that give the item, each a link in its tips.
    /// </summary>
    public TargetSystem[] DropLink
    {
        get { return _dropLink; }
    }
}
