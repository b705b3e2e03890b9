/// <summary>
/// The sign-in state of this month: the days signed in a row from day 1 and whether today is
/// signed. IsSign is 1 in the reply to a sign-in.
/// </summary>
public class ResSignInfoMessage : Message
{
    public int Month { get; set; }

    public int SignedDays { get; set; }

    public bool IsSignedToday { get; set; }

    public int IsSign { get; set; }
}
