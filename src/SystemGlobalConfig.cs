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
}
