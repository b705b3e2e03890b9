/*
 * A friendship row holding only its id, read from Unity-serialized data.
 */
using UnityEngine;

[System.Serializable]
public class FriendshipConfig
{
    [SerializeField]
    private int _friendshipID;

    public int FriendshipID
    {
        get { return _friendshipID; }
    }
}
