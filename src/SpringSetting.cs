using UnityEngine;

[System.Serializable]
public class SpringSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
