/// <summary>
/// Speed changes on an actor. A speed-up and a slow-down are kept apart, so ending one restores
/// only its own factor.
/// </summary>
public class ActorStateProxy
{
    private float _speedUp = 1.0f;
    private float _slowDown = 1.0f;
    private bool _isHurtRecoverHpEnabled;
    private bool _isNegativeBuffImmune;

    public void SetSpeedUp(float value)
    {
        _speedUp = value;
    }

    public void SetSlowDown(float value)
    {
        _slowDown = value;
    }

    public bool IsHurtRecoverHpEnabled
    {
        get { return _isHurtRecoverHpEnabled; }
    }

    /// <summary>
    /// True while a cleanse keeps negative buffs off the actor.
    /// </summary>
    public bool IsNegativeBuffImmune
    {
        get { return _isNegativeBuffImmune; }
    }

    public void SetEnbaleHurtRecoverHp(bool isEnabled)
    {
        _isHurtRecoverHpEnabled = isEnabled;
    }

    public void SetNegativeBuffEnable(bool isImmune)
    {
        _isNegativeBuffImmune = isImmune;
    }
}
