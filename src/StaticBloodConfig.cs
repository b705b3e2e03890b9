using UnityEngine;

[System.Serializable]
public class StaticBloodConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
