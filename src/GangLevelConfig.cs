/*
 * One serialized gang level row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
