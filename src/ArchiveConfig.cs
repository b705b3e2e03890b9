/*
 * Holds one archive row as plain serializable data: type, head, picture, tab and name IDs, a
 * display name, an activation condition with its content text, and a cover value stored as an int.
 * Each private field is marked [SerializeField] so Unity stores it, and the public properties read
 * and write it with no checks.
 */
using UnityEngine;

/// <summary>
/// 图鉴 config
/// </summary>
[System.Serializable]
public class ArchiveConfig
{
    [SerializeField]
    private int _archiveID;
    [SerializeField]
    private int _type;
    [SerializeField]
    private int _headID;
    [SerializeField]
    private int _pictureID;
    [SerializeField]
    private int _tab;
    [SerializeField]
    private int _nameID;
    [SerializeField]
    private string _name;
    [SerializeField]
    private ArchiveCondition _activeCondition;
    [SerializeField]
    private string _conditionContent;
    [SerializeField]
    private int _isCover;

    /// <summary>
    /// ArchiveConfigs keys its dictionary by this value both in LoadConfig and in
    /// OnAfterDeserialize, so it must be unique across rows.
    /// </summary>
    public int ArchiveID
    {
        get { return _archiveID; }
        set { _archiveID = value; }
    }

    public int Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public int HeadID
    {
        get { return _headID; }
        set { _headID = value; }
    }

    public int PictureID
    {
        get { return _pictureID; }
        set { _pictureID = value; }
    }

    public int Tab
    {
        get { return _tab; }
        set { _tab = value; }
    }

    public int NameID
    {
        get { return _nameID; }
        set { _nameID = value; }
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public ArchiveCondition ActiveCondition
    {
        get { return _activeCondition; }
        set { _activeCondition = value; }
    }

    public string ConditionContent
    {
        get { return _conditionContent; }
        set { _conditionContent = value; }
    }

    public int IsCover
    {
        get { return _isCover; }
        set { _isCover = value; }
    }
}
