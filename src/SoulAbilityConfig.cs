/*
 * Serializable soul ability row: the serializer fills the four private fields, and read-only
 * properties expose them.
 */
using UnityEngine;

[System.Serializable]
public class SoulAbilityConfig
{
    [SerializeField]
    private int _iD;
    [SerializeField]
    private int _name;
    [SerializeField]
    private int _fightAbility;
    [SerializeField]
    private int _effectId;

    public int ID
    {
        get { return _iD; }
    }

    public int Name
    {
        get { return _name; }
    }

    public int FightAbility
    {
        get { return _fightAbility; }
    }

    public int EffectId
    {
        get { return _effectId; }
    }
}
