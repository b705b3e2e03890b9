/*
 * A serialized store setting row, holding only its config id, read-only after load.
 */
using UnityEngine;

[System.Serializable]
public class StoreSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
