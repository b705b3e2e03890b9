/*
 * A serialized soul suppress row holding its Id and a Texture number.
 */
using UnityEngine;

[System.Serializable]
public class SoulSuppressConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _texture;

    public int Id
    {
        get { return _id; }
    }

    public int Texture
    {
        get { return _texture; }
    }
}
