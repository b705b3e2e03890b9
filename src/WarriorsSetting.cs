/*
 * Serialized warriors settings row, with the ConfigID that WarriorsSettings keys on and a
 * SystemOpenLevel.
 */
using UnityEngine;

[System.Serializable]
public class WarriorsSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _systemOpenLevel;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int SystemOpenLevel
    {
        get { return _systemOpenLevel; }
    }
}
