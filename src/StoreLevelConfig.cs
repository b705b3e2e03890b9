/*
 * A serialized store-level row, holding only its id, read-only after load.
 */
using UnityEngine;

[System.Serializable]
public class StoreLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
