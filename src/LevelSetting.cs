/*
 * One serialized level settings row, exposing its config ID read-only.
 */
using UnityEngine;

[System.Serializable]
public class LevelSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
