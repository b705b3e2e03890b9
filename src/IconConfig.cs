/*
 * One serialized row for IconConfigs: a system, a param inside that system, and the icon id that
 * pair maps to, all read-only.
 */
using UnityEngine;

[System.Serializable]
public class IconConfig
{
    [SerializeField]
    private IconSystemId _systemId;
    [SerializeField]
    private int _param;
    [SerializeField]
    private int _iconId;

    public IconSystemId SystemId
    {
        get { return _systemId; }
    }

    public int Param
    {
        get { return _param; }
    }

    public int IconId
    {
        get { return _iconId; }
    }
}
