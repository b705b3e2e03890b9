/// <summary>
/// Kinds of exploration event; None is the zero default, so an unset field reads as no event.
/// </summary>
public enum ExploreEventType
{
	None,
	RodomChar,
	HpKill,
	HpRecovery,
	CharHpChange,
	HpChange,
	ClearBuff,
	CharAttChange
}
