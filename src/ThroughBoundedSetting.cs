/*
 * A serialized setting row, read-only after load: a config id plus the OpenLevel and MaxStar
 * integers.
 */
using UnityEngine;

[System.Serializable]
public class ThroughBoundedSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _openLevel;
    [SerializeField]
    private int _maxStar;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int OpenLevel
    {
        get { return _openLevel; }
    }

    public int MaxStar
    {
        get { return _maxStar; }
    }
}
