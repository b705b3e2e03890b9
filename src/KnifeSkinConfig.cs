using UnityEngine;

[System.Serializable]
public class KnifeSkinConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _resourceId;
    [SerializeField]
    private int _name;
    [SerializeField]
    private int _modlespr;

    public int Id
    {
        get { return _id; }
    }

    public int ResourceId
    {
        get { return _resourceId; }
    }

    /// <summary>
    /// Text id of the skin's name.
    /// </summary>
    public int Name
    {
        get { return _name; }
    }

    /// <summary>
    /// Id of the skin's icon in the Knife resource group.
    /// </summary>
    public int Modlespr
    {
        get { return _modlespr; }
    }
}
