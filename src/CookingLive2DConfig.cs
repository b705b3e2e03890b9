/*
 * Serialized cooking Live2D row exposing only its read-only id.
 */
using UnityEngine;

[System.Serializable]
public class CookingLive2DConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
