/// <summary>
/// Tracks figures for one skill of one actor: how often it was cast, the shortest gap between
/// casts, and its biggest single hit with the enemy id and both sides' buff ids at that moment.
/// OnCastSkill measures from the previous cast's FixedTime. The first cast measures from
/// INITIAL_CAST_TIME, so its gap is huge and the second cast sets the real minimum, e.g. casts at
/// 10 and 14 give 4. OnHit replaces the record only on a strictly larger injury, so ties keep the
/// earlier hit. Clear restores every starting value and is the reset action given to the manager's
/// pool.
/// </summary>
public class SkillStatistics
{
    private const int INITIAL_CAST_TIME = -999999;

    private int _id;
    private int _castCount;
    private float _minInterval = float.MaxValue;
    private float _maxDamage;
    private int _maxDamageEnemyId;
    private BetterList<int> _selfBuffList = new BetterList<int>();
    private BetterList<int> _enemyBuffList = new BetterList<int>();

    private float _lastCastTime = INITIAL_CAST_TIME;

    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }

    public int CastCount
    {
        get { return _castCount; }
    }

    public float MinInterval
    {
        get { return _minInterval; }
    }

    public float MaxDamage
    {
        get { return _maxDamage; }
    }

    public int MaxDamageEnemyId
    {
        get { return _maxDamageEnemyId; }
    }

    public BetterList<int> SelfBuffList
    {
        get { return _selfBuffList; }
    }

    public BetterList<int> EnemyBuffList
    {
        get { return _enemyBuffList; }
    }

    public void OnCastSkill()
    {
        float time = Singleton<TimeManager>.Instance.FixedTime;
        float interval = time - _lastCastTime;
        if (_minInterval > interval)
        {
            _minInterval = interval;
        }
        ++_castCount;
        _lastCastTime = time;
    }

    public void OnHit(ActorAttackState attack, ActorAttackState suffererAttack)
    {
        ActorBasicState sufferer = suffererAttack.Actor;
        float lastInjury = sufferer.LastInjury;
        if (_maxDamage < lastInjury)
        {
            _maxDamage = lastInjury;
            _maxDamageEnemyId = sufferer.Id;
            _selfBuffList.Clear();
            ActorAttackState selfAttack = attack;
            var selfBuffList = selfAttack.BuffList;
            for (int i = 0; i < selfBuffList.Count; ++i)
            {
                var buff = selfBuffList[i];
                _selfBuffList.Add(buff.Id);
            }
            _enemyBuffList.Clear();
            var enemyBuffList = suffererAttack.BuffList;
            for (int i = 0; i < enemyBuffList.Count; ++i)
            {
                var buff = enemyBuffList[i];
                _enemyBuffList.Add(buff.Id);
            }
        }
    }

    public void Clear()
    {
        _castCount = 0;
        _minInterval = float.MaxValue;
        _maxDamage = 0;
        _maxDamageEnemyId = 0;
        _selfBuffList.Clear();
        _enemyBuffList.Clear();
        _lastCastTime = INITIAL_CAST_TIME;
    }
}
