/// <summary>
/// Free is 0 and Pay is 1, so a field's default value is Free.
/// </summary>
public enum FeedType
{
	Free,
	Pay
}
