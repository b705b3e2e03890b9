/// <summary>
/// GM categories, with None at zero for an unset value and two attribute kinds.
/// </summary>
public enum GMType
{
	None,
	PlayerAttribute,
	PlayerFightAttribute
}
