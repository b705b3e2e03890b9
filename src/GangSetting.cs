using UnityEngine;

[System.Serializable]
public class GangSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
