using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Points on an actor where followers (knife, pig, title badge) stay. Offsets are from the actor's
/// position for an actor facing right; facing left mirrors them on x.
/// </summary>
public class ActorAttachPoint : MonoBehaviour
{
    [Serializable]
    public struct FollowPoint
    {
        public ActorFollowType type;
        public Vector3 offset;
    }

    /// <summary>
    /// The body of the actor: its sprite and the point that stands on the floor.
    /// </summary>
    public Transform baseTransform;
    public List<FollowPoint> followPoints = new List<FollowPoint>();

    public Transform BaseTransform
    {
        get { return baseTransform; }
    }

    /// <summary>
    /// Where the actor stands, from its base point.
    /// </summary>
    public Vector3 LocalFloorOffset
    {
        get { return transform.position - baseTransform.position; }
    }

    /// <summary>
    /// The offset of the follower's point, or with isOffset false its world position. A type with
    /// no point follows the actor's position itself.
    /// </summary>
    public Vector3 GetFollowPos(ActorFollowType type, bool isFacingRight = true, bool isOffset = true)
    {
        Vector3 offset = Vector3.zero;
        for (int i = 0; i < followPoints.Count; ++i)
        {
            if (followPoints[i].type == type)
            {
                offset = followPoints[i].offset;
                break;
            }
        }

        if (!isFacingRight)
        {
            offset.x = -offset.x;
        }

        if (isOffset)
        {
            return offset;
        }
        return transform.position + offset;
    }

    /// <summary>
    /// Moves the actor so that its base stands on position.
    /// </summary>
    public void FixPosition(Vector3 position)
    {
        Transform t = transform;
        t.position = t.position + (position - baseTransform.position);
    }
}
