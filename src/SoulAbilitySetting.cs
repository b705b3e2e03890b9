/*
 * Serializable row holding one soul ability config id.
 */
using UnityEngine;

[System.Serializable]
public class SoulAbilitySetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
