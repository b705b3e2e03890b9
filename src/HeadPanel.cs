using UnityEngine;

/// <summary>
/// Base of the panels that hang over a character: player info and title.
/// </summary>
public class HeadPanel : MonoBehaviour
{
    public virtual void SetPlayerInfo(Camp type, long playerId, CharacterSyncInfo character, int characterId, Transform target, Vector3 targetOffset, int depth)
    {
    }

    public virtual void SetCharaterTitleInfo(int id, int titleLevel, Transform target, Vector3 targetOffset, int depth)
    {
    }

    public virtual void ReleaseFollowTarget()
    {
    }
}
