using System.Collections.Generic;

/// <summary>
/// One running attack: who deals it, what it is, and one sub-instance for each one it hit.
/// Pooled by BattleObjectPool.
/// </summary>
public class AttackInstance
{
    private AttackHandler _attackHandler;
    private AttackBlock _attackBlock;
    private List<AttackSubInstance> _subInstanceList = new List<AttackSubInstance>();

    public void Init(AttackHandler attackHandler, AttackBlock attackBlock)
    {
        _attackHandler = attackHandler;
        _attackBlock = attackBlock;
    }

    /// <summary>
    /// Hands the sub-instances back to the pool with this one.
    /// </summary>
    public void Release()
    {
        BattleObjectPool pool = BattleObjectPool.Instance;
        for (int i = 0; i < _subInstanceList.Count; ++i)
        {
            pool.ReleaseAttackSubInstance(_subInstanceList[i]);
        }
        _subInstanceList.Clear();
        _attackHandler = null;
        _attackBlock = null;
    }
}
