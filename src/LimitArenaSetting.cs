/*
 * One limited arena settings row holding a config ID and an active level value, both read-only
 * from serialized fields.
 */
using UnityEngine;

[System.Serializable]
public class LimitArenaSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _activeLevel;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int ActiveLevel
    {
        get { return _activeLevel; }
    }
}
