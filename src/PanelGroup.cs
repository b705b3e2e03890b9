/// <summary>
/// Panel groups; Main and Popup are the only two values.
/// </summary>
public enum PanelGroup
{
    Main,
    Popup
}
