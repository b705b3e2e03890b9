/*
 * Serialized cooking level row exposing only its read-only id.
 */
using UnityEngine;

[System.Serializable]
public class CookingLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
