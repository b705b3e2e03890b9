/*
 * One serialized girl row: her id, the condition, item and money needed to get her, and her dress
 * ids.
 */
using UnityEngine;

[System.Serializable]
public class GirlConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private AcquireCondition _condition;
    [SerializeField]
    private RewardItem _needItem;
    [SerializeField]
    private int _needMoney;
    [SerializeField]
    private int[] _fashion;

    public int Id
    {
        get { return _id; }
    }

    public AcquireCondition Condition
    {
        get { return _condition; }
    }

    public RewardItem NeedItem
    {
        get { return _needItem; }
    }

    public int NeedMoney
    {
        get { return _needMoney; }
    }

    /// <summary>
    /// GirlPanel steps through these ids in this order, wrapping from the last back to the first.
    /// </summary>
    public int[] Fashion
    {
        get { return _fashion; }
    }
}
