/// <summary>
/// The login streak: the current run of days and the longest.
/// </summary>
public class ResContinuousLoginMessage : Message
{
    public int Day { get; set; }
    public int MaxDay { get; set; }
}
