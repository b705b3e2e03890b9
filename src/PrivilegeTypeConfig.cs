/*
 * A serialized privilege type config row exposing only its id.
 */
using UnityEngine;

[System.Serializable]
public class PrivilegeTypeConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
