/*
 * Serialized row carrying only an id, set in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class EquipmentUpgradeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
