using UnityEngine;

/// <summary>
/// Tells listeners when a pooled effect is taken back (the pool disables it).
/// </summary>
public class DespawnTrigger : MonoBehaviour
{
    public event Callback DisableEvent;

    void OnDisable()
    {
        if (DisableEvent != null)
        {
            DisableEvent();
        }
    }
}
