/// <summary>
/// A running gang activity (instance): its shared state, the player's own, and two countdowns in
/// seconds, the player's cooldown before the next try and the time until the activity closes.
/// </summary>
public class ActivityInfo
{
    public int Id { get; set; }

    public float ActivityCD { get; set; }

    public float ActivityCloseLeftTime { get; set; }

    public GangInstanceSelfInfo SelfInfo { get; set; }

    public GangInstanceInfo Info { get; set; }
}
