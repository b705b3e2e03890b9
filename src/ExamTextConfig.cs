/*
 * A serialized exam text row holding only its id.
 */
using UnityEngine;

[System.Serializable]
public class ExamTextConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
