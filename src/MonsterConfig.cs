/*
 * Serialized monster entry with id, resource id, hp and a Name held as an integer, all read-only
 * through getters.
 */
using UnityEngine;

[System.Serializable]
public class MonsterConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _resourceId;
    [SerializeField]
    private int _name;
    [SerializeField]
    private int _hp;

    public int Id
    {
        get { return _id; }
    }

    public int ResourceId
    {
        get { return _resourceId; }
    }

    public int Name
    {
        get { return _name; }
    }

    public int Hp
    {
        get { return _hp; }
    }
}
