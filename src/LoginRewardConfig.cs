/*
 * One serialized login reward config row with a read-only id.
 */
using UnityEngine;

[System.Serializable]
public class LoginRewardConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
