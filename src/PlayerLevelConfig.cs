/*
 * A serialized player level config row that exposes only its id.
 */
using UnityEngine;

[System.Serializable]
public class PlayerLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
