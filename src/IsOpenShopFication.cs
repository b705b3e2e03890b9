/// <summary>
/// Two-state flag where Not is 0 and Open is 1, so the default is Not.
/// </summary>
public enum IsOpenShopFication
{
	Not,
	Open
}
