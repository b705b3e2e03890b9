/*
 * One serialized gang bag config row; only its id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangBagConfig
{
    [SerializeField]
    private int _id;

    public int Id
    {
        get { return _id; }
    }
}
