/*
 * Serialized memory road stage entry exposing only its integer id.
 */
using UnityEngine;

[System.Serializable]
public class MemoryRoadStageConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
