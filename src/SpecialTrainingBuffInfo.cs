/// <summary>
/// Declares a class with no members.
/// </summary>
public class SpecialTrainingBuffInfo
{
}
