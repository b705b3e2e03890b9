using UnityEngine;

[System.Serializable]
public class StoreTypeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
