using UnityEngine;

[System.Serializable]
public class GangInstanceConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
