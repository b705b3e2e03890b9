/// <summary>
/// Misc actor states that ActorMiscStateSkill tests before adding its buffs.
/// </summary>
public enum ActorMiscState
{
    DefendBroken,
}
