/*
 * A serialized difficulty row exposing only its read-only Id.
 */
using UnityEngine;

[System.Serializable]
public class LevelDifficultyConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
