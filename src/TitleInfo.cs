/// <summary>
/// One title of the player as the server sends it. State is a CondtionTitleStatus value: 0 not
/// activated, 1 can activate, 2 worn, 3 can wear.
/// </summary>
public class TitleInfo
{
    public int TitleId { get; set; }

    public int State { get; set; }

    /// <summary>
    /// A TitleOverViewType value.
    /// </summary>
    public int TitleLevel { get; set; }

    public int TagID { get; set; }

    /// <summary>
    /// A TitleMainGroup value.
    /// </summary>
    public int TitleType { get; set; }

    public int CurTitle { get; set; }

    public int TotalRequire { get; set; }

    /// <summary>
    /// Tip item id shown for a title with a special condition.
    /// </summary>
    public int SpecialCondition { get; set; }
}
