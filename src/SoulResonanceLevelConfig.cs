/*
 * Serializable resonance level row holding only an Id.
 */
using UnityEngine;

[System.Serializable]
public class SoulResonanceLevelConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
