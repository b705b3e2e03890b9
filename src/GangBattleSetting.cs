/*
 * One serialized gang battle setting; only its config id is exposed.
 */
using UnityEngine;

[System.Serializable]
public class GangBattleSetting
{
    [SerializeField]
    private int _configID;

    public int ConfigID
    {
        get { return _configID; }
    }
}
