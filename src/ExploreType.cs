/// <summary>
/// Exploration kinds; None is 0, and Boss and BossSpecial take the values 4 and 5.
/// </summary>
public enum ExploreType
{
	None,
	Normal,
	EventFixd,
	EventRandom,
	Boss,
	BossSpecial
}
