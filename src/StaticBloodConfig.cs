/*
 * A serialized static blood row: its Id, the Hp it gives and its FightPower. StaticBloodMgr reads
 * the last two by id.
 */
using UnityEngine;

[System.Serializable]
public class StaticBloodConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _hp;
    [SerializeField]
    private float _fightPower;

    public int Id
    {
        get { return _id; }
    }

    public int Hp
    {
        get { return _hp; }
    }

    public float FightPower
    {
        get { return _fightPower; }
    }
}
