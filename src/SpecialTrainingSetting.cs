/*
 * A serialized special training settings row holding only a config id.
 */
using UnityEngine;

[System.Serializable]
public class SpecialTrainingSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
