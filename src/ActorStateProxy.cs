/// <summary>
/// Speed changes on an actor. A speed-up and a slow-down are kept apart, so ending one restores
/// only its own factor.
/// </summary>
public class ActorStateProxy
{
    private float _speedUp = 1.0f;
    private float _slowDown = 1.0f;

    /// <summary>
    /// Factor on the actor's animation and move speed.
    /// </summary>
    public float SpeedScale
    {
        get { return _speedUp * _slowDown; }
    }

    public void SetSpeedUp(float value)
    {
        _speedUp = value;
    }

    public void SetSlowDown(float value)
    {
        _slowDown = value;
    }
}
