/// <summary>
/// The player's own state in a gang instance: how many tries of the day were used.
/// </summary>
public class GangInstanceSelfInfo
{
    public int InstanceId { get; set; }

    public int Times { get; set; }
}
