using UnityEngine;

[System.Serializable]
public class VipLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
