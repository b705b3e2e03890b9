/*
 * Serialized row that maps a weapon type, a hit strength type and an armour material to a sound,
 * keyed by Id.
 */
using UnityEngine;

[System.Serializable]
public class HitSoundConfig
{
    /// <summary>
    /// The Id is the dictionary key in HitSoundConfigs; sound lookup matches on the three type
    /// fields instead.
    /// </summary>
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _weaponType;
    [SerializeField]
    private int _hitStrengthType;
    [SerializeField]
    private int _armorMaterial;
    [SerializeField]
    private string _sound;

    public int Id
    {
        get { return _id; }
    }

    public int WeaponType
    {
        get { return _weaponType; }
    }

    public int HitStrengthType
    {
        get { return _hitStrengthType; }
    }

    public int ArmorMaterial
    {
        get { return _armorMaterial; }
    }

    /// <summary>
    /// The variation of the battle sound group that such a hit plays.
    /// </summary>
    public string Sound
    {
        get { return _sound; }
    }
}
