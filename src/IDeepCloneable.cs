/// <summary>
/// Generic marker for types cloneable as T; it declares no members itself.
/// </summary>
public interface IDeepCloneable<T>
{
}
