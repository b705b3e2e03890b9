/*
 * Serialized settings row; DestinyMgr reads the one with ConfigID 1.
 */
using UnityEngine;

[System.Serializable]
public class DestinyFightSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _needPlayerLevel;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int NeedPlayerLevel
    {
        get { return _needPlayerLevel; }
    }
}
