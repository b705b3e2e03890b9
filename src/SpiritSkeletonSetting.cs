/*
 * A serialized spirit skeleton settings row holding only a config id.
 */
using UnityEngine;

[System.Serializable]
public class SpiritSkeletonSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
