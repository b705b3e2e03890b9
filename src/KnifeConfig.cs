using UnityEngine;

[System.Serializable]
public class KnifeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
