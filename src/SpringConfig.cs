/*
 * A serialized spring row holding only its Id.
 */
using UnityEngine;

[System.Serializable]
public class SpringConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
