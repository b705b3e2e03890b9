/*
 * Serialized setting row whose only exposed value is a read-only config id.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
