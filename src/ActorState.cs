using UnityEngine;

/// <summary>
/// Base of the components that stand for an actor in a scene; finds the actor's facing and attach
/// points on its own object.
/// </summary>
public class ActorState : MonoBehaviour
{
    private ActorOrienter _orienter;
    private ActorAttachPoint _attachPoint;
    private Transform _cachedTransform;

    public ActorOrienter Orienter
    {
        get
        {
            if (_orienter == null)
            {
                _orienter = GetComponent<ActorOrienter>();
            }
            return _orienter;
        }
    }

    public ActorAttachPoint AttachPoint
    {
        get
        {
            if (_attachPoint == null)
            {
                _attachPoint = GetComponent<ActorAttachPoint>();
            }
            return _attachPoint;
        }
    }

    public Transform CachedTransform
    {
        get
        {
            if (_cachedTransform == null)
            {
                _cachedTransform = transform;
            }
            return _cachedTransform;
        }
    }
}
