/*
 * One serialized gang build config row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangBuildConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
