/*
 * A serialized strategy row, holding only its id, read-only after load.
 */
using UnityEngine;

[System.Serializable]
public class StrategyConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
