/// <summary>
/// Precondition of a commodity: Type is a PurchasePrecondition, Condition its parameter.
/// </summary>
public class RechargePreCondition
{
    public int Type { get; set; }

    public int Condition { get; set; }
}
