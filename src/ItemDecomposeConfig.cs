/*
 * A serialized decompose row exposing only its read-only Id.
 */
using UnityEngine;

[System.Serializable]
public class ItemDecomposeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
