/// <summary>
/// Item icon styles; by declaration order Simple is 0 and HasNum is 1.
/// </summary>
public enum ItemIconType
{
    Simple,
    HasNum,
}
