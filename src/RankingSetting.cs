/*
 * A serialized ranking setting row exposing only its config id.
 */
using UnityEngine;

[System.Serializable]
public class RankingSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
