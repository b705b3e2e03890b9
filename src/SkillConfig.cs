/*
 * Serializable skill config row: Unity fills the private fields, and read-only properties expose
 * them.
 */
using UnityEngine;

[System.Serializable]
public class SkillConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _name;
    [SerializeField]
    private int _slot;
    [SerializeField]
    private float _powerFactor;
    [SerializeField]
    private int _cost;
    [SerializeField]
    private float _cd;
    [SerializeField]
    private float _additionalTenacity;
    [SerializeField]
    private int _skillFightAbilityFactor;
    [SerializeField]
    private PassiveSkillConfig[] _passiveSkill;

    public int Id
    {
        get { return _id; }
    }

    /// <summary>
    /// The skill's id, as the skill preview names it.
    /// </summary>
    public int SkillId
    {
        // Returns the same field as Id, so the two properties always agree.
        get { return _id; }
    }

    /// <summary>
    /// Text id of the skill's name.
    /// </summary>
    public int Name
    {
        get { return _name; }
    }

    public int Slot
    {
        get { return _slot; }
    }

    public float PowerFactor
    {
        get { return _powerFactor; }
    }

    public int Cost
    {
        get { return _cost; }
    }

    public float Cd
    {
        get { return _cd; }
    }

    public float AdditionalTenacity
    {
        get { return _additionalTenacity; }
    }

    public int SkillFightAbilityFactor
    {
        get { return _skillFightAbilityFactor; }
    }

    /// <summary>
    /// Returns the stored array itself, so a caller that changes its elements changes the config.
    /// </summary>
    public PassiveSkillConfig[] PassiveSkill
    {
        get { return _passiveSkill; }
    }
}
