/*
 * Serialized row of its table, holding only an id.
 */
using UnityEngine;

[System.Serializable]
public class WarriorsRatioKConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
