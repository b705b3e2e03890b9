/// <summary>
/// How ExploreMapPanel is opened; passed boxed as the open parameter and unboxed as int, so it
/// must stay an int enum.
/// </summary>
public enum MapEntranceType
{
    Formal,
    AutoNext,
    Preview
}
