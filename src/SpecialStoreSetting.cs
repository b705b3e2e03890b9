/*
 * A serialized special store settings row holding only a config id.
 */
using UnityEngine;

[System.Serializable]
public class SpecialStoreSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
