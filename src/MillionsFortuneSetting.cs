/*
 * Serialized millions fortune entry with a ConfigID key and a Price, both read-only.
 */
using UnityEngine;

[System.Serializable]
public class MillionsFortuneSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _price;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int Price
    {
        get { return _price; }
    }
}
