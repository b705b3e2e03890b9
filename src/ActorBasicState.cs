using UnityEngine;

/// <summary>
/// The living side of a battle actor: identity, health, mana and the states other code tests.
/// Health and mana changes are reported through the events; reaching zero health kills the actor
/// once.
/// </summary>
public class ActorBasicState : ActorState
{
    public enum HpChangeMiscType
    {
        Default,
    }

    private int _id;
    private int _titleId;
    private int _titleLevel;
    private ActorAttackState _attack;

    private float _health;
    private float _maxHealth;
    private float _mana;
    private float _maxMana;
    private float _lastInjury;
    private float _lastSoulPressInjury;
    private bool _isCritHurt;
    private bool _isInvincible;
    private bool _isUnbeatable;
    private float _lastHurtRecoverHp;
    private string _actorName = string.Empty;
    private int _stage;
    private int _growthLevel;
    private int _soulPressStage;
    private int _skeletonStage;
    private float _staticHp;
    private float _maxStaticHp;
    private float _stamina;
    private float _maxStamina;
    private bool _isDefenceBroken;
    private float _finalMitigationSoulPressHurtPct = 1;

    private ActorBaseState _baseState;
    private CharacterMiscType _miscType;
    private FormType _formType;
    private ActorStateProxy _actorStateProxy = new ActorStateProxy();
    private ActorSpecialState _specialState = new ActorSpecialState();

    public event Callback<ActorBasicState> OnDyingEvent;
    public event Callback<float, HpChangeMiscType> OnHealthChangedEvent;
    public event Callback<float> OnManaChangedEvent;
    public event Callback<float> OnStaminaChangedEvent;
    public event Callback<bool> OnDefenceBrokenEvent;
    /// <summary>
    /// Previous and new base state.
    /// </summary>
    public event Callback<ActorBaseState, ActorBaseState> OnBaseStateChangedEvent;
    public event Callback<ActorOnHurtState> OnHurtStateChangedEvent;
    /// <summary>
    /// A passive skill of this actor added its buffs (true) or was turned off (false).
    /// </summary>
    public event Callback<int, bool> OnTriggerBuffEvent;

    #region Properties
    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int TitleId
    {
        get { return _titleId; }
        set { _titleId = value; }
    }

    public int TitleLevel
    {
        get { return _titleLevel; }
        set { _titleLevel = value; }
    }

    public ActorAttackState Attack
    {
        get
        {
            if (_attack == null)
            {
                _attack = GetComponent<ActorAttackState>();
            }
            return _attack;
        }
    }

    /// <summary>
    /// Setting it places the actor without raising events; changes in battle go through
    /// ModifyHealth and OnDOT.
    /// </summary>
    public float Health
    {
        get { return _health; }
        set { _health = Mathf.Clamp(value, 0, _maxHealth); }
    }

    public float MaxHealth
    {
        get { return _maxHealth; }
        set
        {
            _maxHealth = Mathf.Max(0, value);
            _health = Mathf.Min(_health, _maxHealth);
        }
    }

    public float Mana
    {
        get { return _mana; }
        set { _mana = Mathf.Clamp(value, 0, _maxMana); }
    }

    public float MaxMana
    {
        get { return _maxMana; }
        set
        {
            _maxMana = Mathf.Max(0, value);
            _mana = Mathf.Min(_mana, _maxMana);
        }
    }

    /// <summary>
    /// Health lost to the last damage taken.
    /// </summary>
    public float LastInjury
    {
        get { return _lastInjury; }
    }

    /// <summary>
    /// The part of LastInjury that soul pressure dealt.
    /// </summary>
    public float LastSoulPressInjury
    {
        get { return _lastSoulPressInjury; }
    }

    public bool IsCritHurt
    {
        get { return _isCritHurt; }
    }

    public bool IsAlive
    {
        get { return _health > 0; }
    }

    public bool IsInvincible
    {
        get { return _isInvincible || _isUnbeatable; }
        set { _isInvincible = value; }
    }

    public int Stage
    {
        get { return _stage; }
        set { _stage = value; }
    }

    public int GrowthLevel
    {
        get { return _growthLevel; }
        set { _growthLevel = value; }
    }

    public int SoulPressStage
    {
        get { return _soulPressStage; }
        set { _soulPressStage = value; }
    }

    public int SkeletonStage
    {
        get { return _skeletonStage; }
        set { _skeletonStage = value; }
    }

    /// <summary>
    /// The static blood armour's health, shown on its own bar.
    /// </summary>
    public float StaticHp
    {
        get { return _staticHp; }
        set { _staticHp = value; }
    }

    public float MaxStaticHp
    {
        get { return _maxStaticHp; }
        set { _maxStaticHp = value; }
    }

    public float Stamina
    {
        get { return _stamina; }
        set
        {
            float stamina = Mathf.Clamp(value, 0, _maxStamina);
            float change = stamina - _stamina;
            _stamina = stamina;
            if (change != 0 && OnStaminaChangedEvent != null)
            {
                OnStaminaChangedEvent(change);
            }
        }
    }

    public float MaxStamina
    {
        get { return _maxStamina; }
        set { _maxStamina = value; }
    }

    public string ActorName
    {
        get { return _actorName; }
        set { _actorName = value; }
    }

    /// <summary>
    /// Health lost to the last hit while a hurt-recover buff is on, the amount it may give back.
    /// </summary>
    public float LastHurtRecoverHp
    {
        get { return _lastHurtRecoverHp; }
    }

    public bool IsDefending
    {
        get { return _baseState == ActorBaseState.Defend; }
    }

    public bool IsDefenceBroken
    {
        get { return _isDefenceBroken; }
        set
        {
            if (_isDefenceBroken == value)
            {
                return;
            }
            _isDefenceBroken = value;
            if (OnDefenceBrokenEvent != null)
            {
                OnDefenceBrokenEvent(_isDefenceBroken);
            }
        }
    }

    public ActorBaseState BaseState
    {
        get { return _baseState; }
        set
        {
            if (_baseState == value)
            {
                return;
            }
            ActorBaseState preState = _baseState;
            _baseState = value;
            if (OnBaseStateChangedEvent != null)
            {
                OnBaseStateChangedEvent(preState, _baseState);
            }
        }
    }

    public CharacterMiscType MiscType
    {
        get { return _miscType; }
        set { _miscType = value; }
    }

    public FormType FormType
    {
        get { return _formType; }
        set { _formType = value; }
    }

    /// <summary>
    /// Factor on healing this actor receives, on top of 1.
    /// </summary>
    public float HpRecoverEnhancement
    {
        get { return Attack.Attributes.hpRecoverEnhancement; }
    }

    /// <summary>
    /// Factor on the damage over time that soul pressure deals to this actor.
    /// </summary>
    public float FinalMitigationSoulPressHurtPct
    {
        get { return _finalMitigationSoulPressHurtPct; }
        set { _finalMitigationSoulPressHurtPct = value; }
    }

    public ActorStateProxy ActorStateProxy
    {
        get { return _actorStateProxy; }
    }

    public ActorSpecialState SpecialState
    {
        get { return _specialState; }
    }
    #endregion

    public void SetUnbeatable(bool isUnbeatable)
    {
        _isUnbeatable = isUnbeatable;
    }

    /// <summary>
    /// A hit from attacker: dodged while dashing, nothing while invincible, blocked while
    /// defending with the defence intact; else the damage (halved by the actor's mitigation) is
    /// taken and both sides hear of it.
    /// </summary>
    public void OnHurt(ActorAttackState attacker, float damage, bool isCrit)
    {
        if (!IsAlive || IsInState(ActorBaseState.Dash) || IsInvincible)
        {
            return;
        }
        if (IsDefending && !_isDefenceBroken)
        {
            damage = 0;
        }
        damage *= 1 - Attack.Attributes.finalMitigationPct;
        if (_actorStateProxy.IsHurtRecoverHpEnabled)
        {
            _lastHurtRecoverHp = damage;
        }
        ChangeHealth(-damage, isCrit, false, HpChangeMiscType.Default);
        Attack.OnHurt(attacker);
        // A critical hit is reported as a success, which the crit skills wait for.
        attacker.OnHit(Attack, isCrit ? HitType.Success : HitType.Normal);
    }

    public bool IsInState(ActorBaseState state)
    {
        return _baseState == state;
    }

    /// <summary>
    /// A negative value is damage. A dead actor takes no change.
    /// </summary>
    public void ModifyHealth(float value, bool isCrit, bool isSoulPress)
    {
        ChangeHealth(value, isCrit, isSoulPress, HpChangeMiscType.Default);
    }

    /// <summary>
    /// Damage over time dealt by caster, reported to the caster as a DOT hit.
    /// </summary>
    public void OnDOT(ActorAttackState caster, float damage, bool isCrit = false, HpChangeMiscType miscType = HpChangeMiscType.Default)
    {
        if (!IsAlive)
        {
            return;
        }

        ChangeHealth(-damage, isCrit, false, miscType);
        if (caster != null)
        {
            caster.OnHit(Attack, HitType.DOT);
        }
    }

    public void ModifyMana(float value)
    {
        float mana = Mathf.Clamp(_mana + value, 0, _maxMana);
        float change = mana - _mana;
        if (change == 0)
        {
            return;
        }
        _mana = mana;
        if (OnManaChangedEvent != null)
        {
            OnManaChangedEvent(change);
        }
    }

    public void OnTriggerBuff(int skillId, bool isTriggered)
    {
        if (OnTriggerBuffEvent != null)
        {
            OnTriggerBuffEvent(skillId, isTriggered);
        }
    }

    private void ChangeHealth(float value, bool isCrit, bool isSoulPress, HpChangeMiscType miscType)
    {
        if (!IsAlive)
        {
            return;
        }

        float health = Mathf.Clamp(_health + value, 0, _maxHealth);
        float change = health - _health;
        if (change < 0)
        {
            _lastInjury = -change;
            _lastSoulPressInjury = isSoulPress ? -change : 0;
            _isCritHurt = isCrit;
        }
        _health = health;

        if (change != 0 && OnHealthChangedEvent != null)
        {
            OnHealthChangedEvent(change, miscType);
        }

        if (_health <= 0 && OnDyingEvent != null)
        {
            OnDyingEvent(this);
        }
    }
}
