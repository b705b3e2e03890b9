/// <summary>
/// 探险状态: None while the team is being picked.
/// </summary>
public enum DiscoveryStatus
{
    None,
    Discovering,
    Finished,
}
