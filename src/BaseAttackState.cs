using UnityEngine;

/// <summary>
/// Anything that attacks or is attacked in battle: an actor, or an attack object that an actor
/// left behind (its Parent).
/// </summary>
public class BaseAttackState : MonoBehaviour
{
    public Camp camp;
    /// <summary>
    /// What the one hit wears, for the hit's sound.
    /// </summary>
    public int armorMaterial;
    /// <summary>
    /// The attack this one deals.
    /// </summary>
    public AttackBlock attackBlock = new AttackBlock();

    private BaseAttackState _sufferer;
    private BaseAttackState _parent;
    private int _curHitSkillId;
    private AttackBlock _attackBlock;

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

    /// <summary>
    /// The attack of the last hit this one took.
    /// </summary>
    public AttackBlock AttackBlock
    {
        get { return _attackBlock; }
    }

    /// <summary>
    /// Where hits land on this one.
    /// </summary>
    public Vector3 HurtPosition
    {
        get { return transform.position; }
    }

    public virtual void OnHurt(BaseAttackState attacker)
    {
        _attackBlock = attacker.attackBlock;
        if (OnHurtEvent != null)
        {
            OnHurtEvent();
        }
    }
}
