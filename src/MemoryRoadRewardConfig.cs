/*
 * Serialized memory road reward entry exposing only its integer id.
 */
using UnityEngine;

[System.Serializable]
public class MemoryRoadRewardConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
