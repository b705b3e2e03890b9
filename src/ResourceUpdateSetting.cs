/*
 * Holds one serialized settings entry keyed by a config id, with an array of player levels exposed
 * through getters.
 */
using UnityEngine;

[System.Serializable]
public class ResourceUpdateSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int[] _playerLevel;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int[] PlayerLevel
    {
        get { return _playerLevel; }
    }
}
