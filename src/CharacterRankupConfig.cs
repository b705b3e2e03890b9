using UnityEngine;

[System.Serializable]
public class CharacterRankupConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
