/*
 * Serialized month card entry exposing only its integer id.
 */
using UnityEngine;

[System.Serializable]
public class MonthCardConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
