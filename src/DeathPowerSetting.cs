/*
 * Serialized row carrying only a config id, set in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class DeathPowerSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
