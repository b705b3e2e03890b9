using UnityEngine;

/// <summary>
/// Facing of an actor, shown by mirroring the x scale of its object. isFacingRight must match the
/// facing the prefab is drawn with.
/// </summary>
public class ActorOrienter : MonoBehaviour
{
    public bool isFacingRight = true;

    public bool IsFacingRight
    {
        get { return isFacingRight; }
        set
        {
            if (isFacingRight == value)
            {
                return;
            }
            isFacingRight = value;
            Transform t = transform;
            Vector3 scale = t.localScale;
            scale.x = -scale.x;
            t.localScale = scale;
        }
    }
}
