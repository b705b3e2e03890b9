using UnityEngine;

/// <summary>
/// The knife that follows an actor strikes along: each normal hit of its owner sends it into its
/// attack (dash) state.
/// </summary>
[RequireComponent(typeof(ActorFollow))]
public class KnifeAttack : MonoBehaviour
{
    private ActorBasicState _actor;

    public void SetActor(ActorBasicState actor, ActorFollowType type)
    {
        Unbind();
        _actor = actor;
        if (_actor != null)
        {
            _actor.Attack.OnHitEvent += OnOwnerHit;
        }
    }

    void OnDestroy()
    {
        Unbind();
    }

    private void Unbind()
    {
        if (_actor != null)
        {
            _actor.Attack.OnHitEvent -= OnOwnerHit;
            _actor = null;
        }
    }

    private void OnOwnerHit(BaseAttackState attack, HitType hitType)
    {
        if (hitType != HitType.Normal)
        {
            return;
        }
        GetComponent<ActorFollow>().SetAttackState(FollowState.Dash);
    }
}
