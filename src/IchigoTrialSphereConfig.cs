/*
 * A serializable Unity row whose only public value is its read-only Id.
 */
using UnityEngine;

[System.Serializable]
public class IchigoTrialSphereConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
