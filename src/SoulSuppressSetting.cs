/*
 * A serialized soul suppress settings row holding only a config id.
 */
using UnityEngine;

[System.Serializable]
public class SoulSuppressSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
