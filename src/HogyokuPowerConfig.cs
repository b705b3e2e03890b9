/*
 * Serialized row for one power level: its Id, its attributes and the items it needs.
 */
using UnityEngine;

[System.Serializable]
public class HogyokuPowerConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private CharacterAttributesMin _attributes;
    [SerializeField]
    private ItemNeed[] _needItem;

    public int Id
    {
        get { return _id; }
    }

    public CharacterAttributesMin Attributes
    {
        get { return _attributes; }
    }

    public ItemNeed[] NeedItem
    {
        get { return _needItem; }
    }
}
