/*
 * A serialized row pairing a config id with a needed level, both read-only.
 */
using UnityEngine;

[System.Serializable]
public class ItemChangeSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _needLevel;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int NeedLevel
    {
        get { return _needLevel; }
    }
}
