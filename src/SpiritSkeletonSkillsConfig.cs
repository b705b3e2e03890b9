/*
 * A serialized spirit skeleton skill row holding only its Id.
 */
using UnityEngine;

[System.Serializable]
public class SpiritSkeletonSkillsConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
