/*
 * One serialized gang build level row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangBuildLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
