using UnityEngine;

[System.Serializable]
public class GangSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _activityCd;

    public int ConfigID
    {
        get { return _configID; }
    }

    /// <summary>
    /// Seconds between two tries of a gang instance.
    /// </summary>
    public int ActivityCd
    {
        get { return _activityCd; }
    }
}
