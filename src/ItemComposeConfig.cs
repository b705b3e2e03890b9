using UnityEngine;

[System.Serializable]
public class ItemComposeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
