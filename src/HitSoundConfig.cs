using UnityEngine;

[System.Serializable]
public class HitSoundConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
