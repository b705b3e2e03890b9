using UnityEngine;

/// <summary>
/// Description of one attack: what it does to the ones it hits - the hit's slow motion, camera
/// shake, sound and effect.
/// </summary>
[System.Serializable]
public class AttackBlock
{
    /// <summary>
    /// Time scale while the hit slows the game; 1 for none.
    /// </summary>
    public float timeScale = 1;
    public float timeScaleDelay;
    public float timeScaleLerpTime;
    /// <summary>
    /// Seconds the camera shakes; 0 for none.
    /// </summary>
    public float shakeTime;
    public Vector2 shakeAmplitude;
    public float shakeFrequency;
    public int weaponType;
    public int hitStrengthType;
    public string soundWordEffect = string.Empty;
    public string hitEffect = string.Empty;
    /// <summary>
    /// x, y: the range of the effect's turn in degrees; z: how far from the hurt point it lands.
    /// </summary>
    public Vector3 hitEffectRandomDirection;
}
