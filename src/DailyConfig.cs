/*
 * Serialized daily row exposing only its read-only id.
 */
using UnityEngine;

[System.Serializable]
public class DailyConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
