using UnityEngine;

[System.Serializable]
public class DestinyFightConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
