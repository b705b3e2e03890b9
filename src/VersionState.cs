/// <summary>
/// Value of GameVersion.IsTest for a test (review) version.
/// </summary>
public enum VersionState
{
    VersionStateTest = 1
}
