using UnityEngine;

[System.Serializable]
public class GirlSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
