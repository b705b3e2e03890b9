/*
 * A serialized spring combination row holding only its Id.
 */
using UnityEngine;

[System.Serializable]
public class SpringCombinationConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
