using UnityEngine;

/// <summary>
/// The part of an attack that concerns one sufferer. Pooled by BattleObjectPool.
/// </summary>
public class AttackSubInstance
{
    private Transform _sufferer;
    private BaseAttackState _suffererAttackState;

    public Transform Sufferer
    {
        get { return _sufferer; }
    }

    public void Init(Transform sufferer, BaseAttackState suffererAttackState)
    {
        _sufferer = sufferer;
        _suffererAttackState = suffererAttackState;
    }

    public void Release()
    {
        _sufferer = null;
        _suffererAttackState = null;
    }
}
