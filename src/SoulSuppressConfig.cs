using UnityEngine;

[System.Serializable]
public class SoulSuppressConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
