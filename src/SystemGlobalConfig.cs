using UnityEngine;

[System.Serializable]
public class SystemGlobalConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _isTitle;
    [SerializeField]
    private int _supportCharacter;
    [SerializeField]
    private int _soulResonance;
    [SerializeField]
    private int _enableRestrain;
    [SerializeField]
    private int _pause;
    [SerializeField]
    private int _showDamage;

    public int Id
    {
        get { return _id; }
    }

    public int IsTitle
    {
        get { return _isTitle; }
    }

    public int SupportCharacter
    {
        get { return _supportCharacter; }
    }

    public int SoulResonance
    {
        get { return _soulResonance; }
    }

    /// <summary>
    /// 1: the HP bars show the restraint icons.
    /// </summary>
    public int EnableRestrain
    {
        get { return _enableRestrain; }
    }

    /// <summary>
    /// 0: the fight can't be paused.
    /// </summary>
    public int Pause
    {
        get { return _pause; }
    }

    /// <summary>
    /// 1: the damage panel is filled when the fight ends.
    /// </summary>
    public int ShowDamage
    {
        get { return _showDamage; }
    }
}
