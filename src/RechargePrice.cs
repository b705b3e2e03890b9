/// <summary>
/// Price of a commodity. PriceType 2 is soul; PriceCount is in 1/100 units.
/// </summary>
public class RechargePrice
{
    public int PriceType { get; set; }

    public int PriceCount { get; set; }
}
