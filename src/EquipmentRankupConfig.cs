using UnityEngine;

[System.Serializable]
public class EquipmentRankupConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private CharacterAttributesMin _attributes;

    public int Id
    {
        get { return _id; }
    }

    public CharacterAttributesMin Attributes
    {
        get { return _attributes; }
    }

    /// <summary>
    /// Packs equipment id and stage as equipmentId * 100 + stage: equipment 12 at stage 3 gives
    /// 1203.
    /// </summary>
    public static int GetConfigId(int equipmentId, int stage)
    {
        return equipmentId * 100 + stage;
    }
}
