/*
 * A serialized store-type row, read-only once loaded. It holds an id and three raw integers:
 * RefreshItemId, RefreshSoul and SellOutText. Unity fills the private fields, and the getters only
 * return them.
 */
using UnityEngine;

[System.Serializable]
public class StoreTypeConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _refreshItemId;
    [SerializeField]
    private int _refreshSoul;
    [SerializeField]
    private int _sellOutText;

    public int Id
    {
        get { return _id; }
    }

    public int RefreshItemId
    {
        get { return _refreshItemId; }
    }

    public int RefreshSoul
    {
        get { return _refreshSoul; }
    }

    public int SellOutText
    {
        get { return _sellOutText; }
    }
}
