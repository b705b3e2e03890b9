using UnityEngine;

[System.Serializable]
public class SignInConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
