/*
 * Keeps one shared set of object pools for attack, attack-sub and skill instances, created on
 * first access to Instance. Attack objects are taken through the Acquire methods, which get a
 * pooled object and initialise it before returning it, and they go back through the matching
 * Release methods. Skill instances are reached directly through the exposed pool.
 */
using UnityEngine;
using UnityEngine.Events;

public class BattleObjectPool
{
    private static BattleObjectPool _instance;

    /// <summary>
    /// Static delegates passed as the second argument to the attack pools' constructors; each calls
    /// the instance's own Release method.
    /// </summary>
    private static UnityAction<AttackInstance> _onAttackInstanceRelease = (instance) => instance.Release();
    private static UnityAction<AttackSubInstance> _onAttackSubInstanceRelease = (instance) => instance.Release();

    private ObjectPool<AttackInstance> _attackInstancePool = new ObjectPool<AttackInstance>(null, _onAttackInstanceRelease);
    private ObjectPool<AttackSubInstance> _attackSubInstancePool = new ObjectPool<AttackSubInstance>(null, _onAttackSubInstanceRelease);
    /// <summary>
    /// Built with no delegates, unlike the two attack pools.
    /// </summary>
    private ObjectPool<SkillInstance> _skillInstancePool = new ObjectPool<SkillInstance>(null, null);
    
    public static BattleObjectPool Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BattleObjectPool();
            }
            return _instance;
        }
    }

    public ObjectPool<SkillInstance> SkillInstancePool
    {
        get
        {
            return _skillInstancePool;
        }
    }

    public AttackInstance AcquireAttackInstance(AttackHandler attackHandler, AttackBlock attackBlock)
    {
        AttackInstance instance = _attackInstancePool.Get();
        // Init runs on every acquisition, so each reuse is set up from the handler and block
        // passed here.
        instance.Init(attackHandler,attackBlock);
        return instance;
    }

    public void ReleaseAttackInstance(AttackInstance instance)
    {
        _attackInstancePool.Release(instance);
    }

    public AttackSubInstance AcquireAttackSubInstance(Transform sufferer, BaseAttackState suffererAttackState)
    {
        AttackSubInstance instance = _attackSubInstancePool.Get();
        instance.Init(sufferer, suffererAttackState);
        return instance;
    }

    public void ReleaseAttackSubInstance(AttackSubInstance instance)
    {
        _attackSubInstancePool.Release(instance);
    }
}
