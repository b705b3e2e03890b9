/*
 * One serialized gang battle award row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangBattleAwardConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
