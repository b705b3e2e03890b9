/*
 * One serialized dress row: its id, a needed number and an effect value.
 */
using UnityEngine;

[System.Serializable]
public class GirlFashionConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _needNumber;
    [SerializeField]
    private int _effect;

    public int Id
    {
        get { return _id; }
    }

    public int NeedNumber
    {
        get { return _needNumber; }
    }

    public int Effect
    {
        get { return _effect; }
    }
}
