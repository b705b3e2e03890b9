using UnityEngine;

/// <summary>
/// The control side of an actor: how it is driven.
/// </summary>
public class ActorController : MonoBehaviour
{
    private ControllMode _controllMode = ControllMode.Manual;

    public ControllMode ControllMode
    {
        get { return _controllMode; }
        set { _controllMode = value; }
    }
}
