/// <summary>
/// Price type of a title on sale; TitleMgr compares it after a cast to byte. Price type 2 is soul.
/// </summary>
public enum BuyTitleType
{
    Rmb = 1,
}
