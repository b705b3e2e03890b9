/// <summary>
/// A gang instance as the gang shares it: the boss's hp left.
/// </summary>
public class GangInstanceInfo
{
    public int InstanceId { get; set; }

    public int Hp { get; set; }
}
