/// <summary>
/// How a line-up shows its level: on a label of its own, or after the name.
/// </summary>
public enum FighterGroupNameLv
{
    Seperate,
    MergeToName,
}
