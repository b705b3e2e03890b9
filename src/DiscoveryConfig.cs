using UnityEngine;

[System.Serializable]
public class DiscoveryConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
