/// <summary>
/// Feed amount choice with no None member, so the default zero value means Once.
/// </summary>
public enum FeedPetNum
{
	Once,
	Ten,
	All
}
