/*
 * One pet setting row as Unity serializes it from private fields; code reads it only through
 * getters. PetBoniSettings keys these rows by ConfigID, so that value must be unique across its
 * list.
 */
using UnityEngine;

[System.Serializable]
public class PetBoniSetting
{
    [SerializeField]
    private int _configID;
    [SerializeField]
    private int _level;
    [SerializeField]
    private ItemNeed[] _freeFood;
    [SerializeField]
    private ItemNeed[] _payFood;
    [SerializeField]
    private ItemNeed[] _updateTextId;
    [SerializeField]
    private int _skillMaxLevel;

    public int ConfigID
    {
        get { return _configID; }
    }

    public int Level
    {
        get { return _level; }
    }

    public ItemNeed[] FreeFood
    {
        get { return _freeFood; }
    }

    public ItemNeed[] PayFood
    {
        get { return _payFood; }
    }

    public ItemNeed[] UpdateTextId
    {
        get { return _updateTextId; }
    }

    public int SkillMaxLevel
    {
        get { return _skillMaxLevel; }
    }
}
