/*
 * One serialized limited arena config row, with a read-only id.
 */
using UnityEngine;

[System.Serializable]
public class LimitArenaConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
