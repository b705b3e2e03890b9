/// <summary>
/// Kinds of cheating the anti-cheat detectors report, ordered by severity: those above Generic are
/// reported every time.
/// </summary>
public enum CheatType
{
    None,
    Generic,
    SpeedHack,
    ObscuredCheating,
}
