/// <summary>
/// 档案主页签: the category of an archive entry (ArchiveInfo.TabId). None and Activity have no
/// toggle of their own and come before the six shown ones, so that ArchivePanel's red dot for
/// Control, which it also writes for them, ends on Control's own state.
/// </summary>
public enum MainArchiveTab
{
    None = 0,
    Activity = 1,
    Force = 2,
    skill = 3,
    Control = 4,
    Pole = 5,
    Monster = 6,
    Other = 7,
}
