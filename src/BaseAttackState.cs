using UnityEngine;

/// <summary>
/// Anything that attacks or is attacked in battle: an actor, or an attack object that an actor
/// left behind (its Parent).
/// </summary>
public class BaseAttackState : MonoBehaviour
{
    public Camp camp;

    private BaseAttackState _sufferer;
    private BaseAttackState _parent;
    private int _curHitSkillId;

    public event Callback OnHurtEvent;

    public Camp Camp
    {
        get { return camp; }
        set { camp = value; }
    }

    /// <summary>
    /// The one this attacker hit last.
    /// </summary>
    public BaseAttackState Sufferer
    {
        get { return _sufferer; }
        set { _sufferer = value; }
    }

    /// <summary>
    /// The actor an attack object belongs to; null for an actor.
    /// </summary>
    public BaseAttackState Parent
    {
        get { return _parent; }
        set { _parent = value; }
    }

    /// <summary>
    /// Skill of the hit being dealt, 0 for a normal attack.
    /// </summary>
    public int CurHitSkillId
    {
        get { return _curHitSkillId; }
        set { _curHitSkillId = value; }
    }

    public virtual void OnHurt(BaseAttackState attacker)
    {
        if (OnHurtEvent != null)
        {
            OnHurtEvent();
        }
    }
}
