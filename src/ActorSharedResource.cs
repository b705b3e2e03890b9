/// <summary>
/// Another actor whose prefabs an actor needs too.
/// </summary>
[System.Serializable]
public class ActorSharedResource
{
    public string actor;
}
