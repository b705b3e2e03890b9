/*
 * One serialized limit-time challenge config row with a read-only id.
 */
using UnityEngine;

[System.Serializable]
public class LimitTimeChallengeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
