/*
 * One serialized girl mood row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GirlMoodConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
