/*
 * Serializable soul resonance row holding only an Id.
 */
using UnityEngine;

[System.Serializable]
public class SoulResonanceConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
