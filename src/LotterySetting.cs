/*
 * Holds one row of lottery configuration in Unity-serialized private fields, exposed only through
 * read-only getters. The row has its id, a required level, and the costs and prices of the copper,
 * silver and gold boxes, some as plain ints and some as ItemNeed values. Nothing here checks or
 * derives values; each getter returns what Unity deserialized.
 */
using UnityEngine;

[System.Serializable]
public class LotterySetting
{
    /// <summary>
    /// SerializeField lets Unity fill these private fields, while code outside can only read them
    /// through the getters.
    /// </summary>
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _needLevel;
    [SerializeField]
    private int _copperBoxFreeTimes;
    [SerializeField]
    private int _copperBoxMoneyCost;
    [SerializeField]
    private int _copperBoxTenTimesCost;
    [SerializeField]
    private ItemNeed _silverBoxSoulCost;
    [SerializeField]
    private ItemNeed _silverBoxTenTimesCost;
    [SerializeField]
    private int _silverBoxSoulPrice;
    [SerializeField]
    private ItemNeed _goldBoxSoulCost;
    [SerializeField]
    private int _goldBoxSoulPrice;
    [SerializeField]
    private int _goldBoxSpecialCharacter;

    /// <summary>
    /// LotterySettings uses this as the dictionary key for the row, so it must be unique across
    /// rows.
    /// </summary>
    public int ConfigID
    {
        get { return _configID; }
    }

    public int NeedLevel
    {
        get { return _needLevel; }
    }

    public int CopperBoxFreeTimes
    {
        get { return _copperBoxFreeTimes; }
    }

    public int CopperBoxMoneyCost
    {
        get { return _copperBoxMoneyCost; }
    }

    public int CopperBoxTenTimesCost
    {
        get { return _copperBoxTenTimesCost; }
    }

    public ItemNeed SilverBoxSoulCost
    {
        get { return _silverBoxSoulCost; }
    }

    public ItemNeed SilverBoxTenTimesCost
    {
        get { return _silverBoxTenTimesCost; }
    }

    public int SilverBoxSoulPrice
    {
        get { return _silverBoxSoulPrice; }
    }

    public ItemNeed GoldBoxSoulCost
    {
        get { return _goldBoxSoulCost; }
    }

    public int GoldBoxSoulPrice
    {
        get { return _goldBoxSoulPrice; }
    }

    public int GoldBoxSpecialCharacter
    {
        get { return _goldBoxSpecialCharacter; }
    }
}
