/*
 * Serialized monster-in-level entry exposing only its integer id.
 */
using UnityEngine;

[System.Serializable]
public class MonsterInLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
