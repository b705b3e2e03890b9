/*
 * Serializable resonance group row holding only an Id.
 */
using UnityEngine;

[System.Serializable]
public class SoulResonanceGroupConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
