/// <summary>
/// One VIP privilege at the player's VIP level: a function value, 0 when the privilege is closed.
/// </summary>
public class PrivilegeInfo
{
    public int Id { get; set; }

    public int FunctionValue { get; set; }

    public int GetFunctionValue()
    {
        return FunctionValue;
    }

    public bool IsFunctionOpen()
    {
        return FunctionValue > 0;
    }
}
