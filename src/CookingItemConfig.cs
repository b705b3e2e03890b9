/*
 * Serialized cooking item row exposing only its read-only id.
 */
using UnityEngine;

[System.Serializable]
public class CookingItemConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
