/*
 * A serialized system-buff row, read-only after load. It holds an id, a type and an attribute
 * array, which the getter returns as the stored array itself.
 */
using UnityEngine;

[System.Serializable]
public class SystemBuffConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _type;
    [SerializeField]
    private AttributeTypeValueEx[] _attributes;

    public int Id
    {
        get { return _id; }
    }

    public int Type
    {
        get { return _type; }
    }

    public AttributeTypeValueEx[] Attributes
    {
        get { return _attributes; }
    }
}
