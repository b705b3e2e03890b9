/*
 * Serialized cooking setting row exposing only its read-only config id.
 */
using UnityEngine;

[System.Serializable]
public class CookingSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
