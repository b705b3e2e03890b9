using UnityEngine;

[System.Serializable]
public class KnifeSkinConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _resourceId;

    public int Id
    {
        get { return _id; }
    }

    public int ResourceId
    {
        get { return _resourceId; }
    }
}
