/*
 * One serialized gang log row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangLogConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
