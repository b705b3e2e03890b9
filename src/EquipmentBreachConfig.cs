/*
 * Serialized breach row. Its Id is equipmentId * 100 + breach index (counting from 1), which is
 * how EquipmentPanel finds it.
 */
using UnityEngine;

[System.Serializable]
public class EquipmentBreachConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _breachLevel;
    [SerializeField]
    private int _activateSkill;

    public int Id
    {
        get { return _id; }
    }

    public int BreachLevel
    {
        get { return _breachLevel; }
    }

    public int ActivateSkill
    {
        get { return _activateSkill; }
    }
}
