/*
 * Serialized row whose Id is the key RechargeGrowthCardConfigs indexes by.
 */
using UnityEngine;

[System.Serializable]
public class RechargeGrowthCardConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
