using UnityEngine;

[System.Serializable]
public class GirlFashionConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
