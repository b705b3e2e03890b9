/*
 * Serialized row whose CommodityTypeID is the key RechargeCommoditySettings indexes by.
 */
using UnityEngine;

[System.Serializable]
public class RechargeCommoditySetting
{
    [SerializeField]
    private int _commodityTypeID;

    public int CommodityTypeID
    {
        get { return _commodityTypeID; }
    }
}
