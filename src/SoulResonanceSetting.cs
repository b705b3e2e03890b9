/*
 * A serialized soul resonance settings row holding only a config id.
 */
using UnityEngine;

[System.Serializable]
public class SoulResonanceSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
