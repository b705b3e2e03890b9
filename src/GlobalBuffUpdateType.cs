/// <summary>
/// Kind of change that GlobalBuffManager's buff events report: added, removed or updated.
/// </summary>
public enum GlobalBuffUpdateType
{
    Add,
    Remove,
    Update,
}
