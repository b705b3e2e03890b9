/*
 * Serialized row whose ActivityType is the key RechargeActivityConfigs indexes by.
 */
using UnityEngine;

[System.Serializable]
public class RechargeActivityConfig
{
    [SerializeField]
    private int _activityType;

    public int ActivityType
    {
        get { return _activityType; }
    }
}
