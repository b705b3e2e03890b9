/*
 * A serializable Unity row whose only public value is its read-only ConfigID.
 */
using UnityEngine;

[System.Serializable]
public class IchigoTrialSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
