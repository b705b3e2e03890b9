using UnityEngine;

[System.Serializable]
public class KnifeSkinConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
