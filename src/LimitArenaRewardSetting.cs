/*
 * One serialized limited arena reward settings row with a read-only config ID.
 */
using UnityEngine;

[System.Serializable]
public class LimitArenaRewardSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
