/*
 * A serialized premium-store row, holding only its id, read-only after load.
 */
using UnityEngine;

[System.Serializable]
public class StorePremiumConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
