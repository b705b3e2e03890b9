using UnityEngine;

[System.Serializable]
public class EquipmentBreachConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
