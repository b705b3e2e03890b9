/*
 * Serializable config row holding only an Id, read through the Id property.
 */
using UnityEngine;

[System.Serializable]
public class SkeletonRighteousnessConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
