/*
 * Passive skill that adds its buffs each time the actor's health share enters the boundary set for
 * the skill's level. OnEnable subscribes to the health-changed event of _basic and checks at once.
 * Every health change runs UpdateBoundary again, which acts only when the in-or-out state flips,
 * so buffs are added once per entry rather than on every hit. OnDisable unsubscribes and, with
 * isRemoveOnLeave, removes buffs that are still on.
 */
using UnityEngine;

/// <summary>
/// <see cref="PassiveSkill"/>
/// 属性触发：the buffs are added when the attribute's share of its maximum enters the level's
/// boundary [minValue, maxValue]; with isRemoveOnLeave they are removed when it leaves.
/// </summary>
public class AttributeBuffSkill : PassiveSkill
{
    /// <summary>
    /// Only Hp is declared; UpdateBoundary reads health and max health.
    /// </summary>
    public enum AttributeType
    {
        Hp,
    }

    /// <summary>
    /// Bounds are fractions of max health, inclusive at both ends.
    /// </summary>
    public struct AttributeBoundary
    {
        public float minValue;
        public float maxValue;
    }

    private AttributeType _attributeType;
    /// <summary>
    /// One boundary per skill level; levels past the end use the last entry.
    /// </summary>
    private AttributeBoundary[] _boundaries;
    private bool _isRemoveOnLeave;
    /// <summary>
    /// Result of the last check; buffs are added or removed only when this flips.
    /// </summary>
    private bool _isInBoundary;

    public AttributeBuffSkill() {}

    public AttributeBuffSkill(int id, bool isAwaysAdd, AffectTarget targetType, int descId, int nameId, BuffConfig[][] buffList, float delay,
        AttributeType attributeType, AttributeBoundary[] boundaries, bool isRemoveOnLeave, ActiveType enableType)
        : base(id, isAwaysAdd, targetType, descId, nameId, buffList, delay, enableType)
    {
        _attributeType = attributeType;
        _boundaries = boundaries;
        _isRemoveOnLeave = isRemoveOnLeave;
    }

    public AttributeType Type { get { return _attributeType; } set { _attributeType = value; } }

    public override PassiveSkill DeepClone()
    {
        // Shallow copy: the clone shares the boundaries array with this skill.
        return (PassiveSkill)MemberwiseClone();
    }

    protected override void OnEnable()
    {
        // Reset first, so a state copied by DeepClone or left by an earlier enable can't suppress
        // the first AddBuff.
        _isInBoundary = false;
        _basic.OnHealthChangedEvent += OnHealthChanged;
        // The actor may already be inside the boundary when the skill starts.
        UpdateBoundary();
    }

    protected override void OnDisable()
    {
        _basic.OnHealthChangedEvent -= OnHealthChanged;
        if (_isInBoundary && _isRemoveOnLeave)
        {
            RemoveBuff();
        }
        _isInBoundary = false;
    }

    private void OnHealthChanged(float variation, ActorBasicState.HpChangeMiscType type)
    {
        UpdateBoundary();
    }

    private void UpdateBoundary()
    {
        // With no boundaries, or max health of 0 or less, the ratio can't be formed, so state and
        // buffs stay as they are.
        if (_boundaries == null || _boundaries.Length == 0 || _basic.MaxHealth <= 0)
        {
            return;
        }

        // Expects Level of at least 1: level 2 with three entries picks index 1, level 5 picks
        // index 2.
        AttributeBoundary boundary = _boundaries[Mathf.Min(Level, _boundaries.Length) - 1];
        // Example: 300 of 1000 health gives 0.3, inside a boundary of 0 to 0.3.
        float ratio = _basic.Health / _basic.MaxHealth;
        bool isInBoundary = ratio >= boundary.minValue && ratio <= boundary.maxValue;
        // Staying on the same side does nothing, so repeated hits inside don't add the buffs
        // again.
        if (isInBoundary == _isInBoundary)
        {
            return;
        }

        _isInBoundary = isInBoundary;
        if (_isInBoundary)
        {
            AddBuff();
        }
        else if (_isRemoveOnLeave)
        {
            // Leaving without isRemoveOnLeave keeps the buffs on; a later re-entry calls AddBuff
            // again.
            RemoveBuff();
        }
    }

    public override string GetDesc(int level)
    {
        // The localized DescId text is a format string whose {0} receives the level's buff
        // description.
        return string.Format(LanUtil.GetLanStr(DescId), GetBuffDesc(level));
    }
}
