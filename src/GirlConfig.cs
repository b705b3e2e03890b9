using UnityEngine;

[System.Serializable]
public class GirlConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
