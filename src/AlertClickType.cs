/// <summary>
/// The values an alert click can take: Yes is 0 and the rest count up from it.
/// </summary>
public enum AlertClickType
{
    Yes = 0,
    NoLBtn,
    Cancel
}
