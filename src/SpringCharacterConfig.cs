/*
 * A serialized spring character row holding its Id and an Avatar number.
 */
using UnityEngine;

[System.Serializable]
public class SpringCharacterConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _avatar;

    public int Id
    {
        get { return _id; }
    }

    public int Avatar
    {
        get { return _avatar; }
    }
}
