/// <summary>
/// Icon kinds with None at zero, followed by Start, Normal and Final at 1 to 3.
/// </summary>
public enum ExploreIconType
{
	None,
	Start,
	Normal,
	Final
}
