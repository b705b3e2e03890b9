/// <summary>
/// Distinguishes Self from Enemy; with no explicit values, Self is 0 and Enemy is 1.
/// </summary>
public enum ExploreCharType
{
	Self,
	Enemy
}
