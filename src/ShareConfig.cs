/*
 * Holds one serialized config entry that carries only an id, read through Id.
 */
using UnityEngine;

[System.Serializable]
public class ShareConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
