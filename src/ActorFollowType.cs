/// <summary>
/// What follows an actor; each type has its own point on ActorAttachPoint.
/// </summary>
public enum ActorFollowType
{
    Knife,
    Pig,
    Title_Battle,
    Title_Safe,
}
