using UnityEngine;

[System.Serializable]
public class ItemChangeSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
