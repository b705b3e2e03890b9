/*
 * One announcement row, holding only a serialized id that can be read but not set.
 */
using UnityEngine;

[System.Serializable]
public class AnnouncementConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
