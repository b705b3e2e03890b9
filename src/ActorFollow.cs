/*
 * Keeps a knife-type or pig-type follower moving toward a follow position that an attach point
 * computes for the actor it is bound to, using one reusable DOTween tweener. SetActor binds the
 * actor and point and picks the sprite sorting layer. From then on LateUpdate runs DoMove every
 * frame unless in preview, since DoMove reads _point and _actor. Each frame DoMove either marks
 * the follower stopped or sets it running and retargets the tween, and OnComplete returns it to
 * Idle once a stop was marked. For pigs, Update samples the anchor's x every petCheckTimer seconds
 * to decide which way the follower faces.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class ActorFollow : ActorState
{
    private bool isPreview = false;
    public Ease activityRollEase = Ease.Linear;
    private FollowState _state;
    private int _knifeId;
    private ActorState _actor;
    private ActorAttachPoint _point;
    private ActorOrienter _actorOrienter;
    private Transform _cacheTransform;
    private bool _isStop = false;
    private Tweener _activityTweener;
    private bool _isCompelete = true;
    /// <summary>
    /// Tween length in seconds; ChangeValues is called with -1, which keeps this duration on every
    /// retarget.
    /// </summary>
    private float _duration = 0.35f;
    /// <summary>
    /// Knife stop threshold on squared distance, so 0.2 means a real distance of about 0.447.
    /// </summary>
    public float _sqrMagnitude = 0.2f;
    private int _paramID;
    private bool _inAttack;
    private float timer = 0;
    /// <summary>
    /// Vector3.zero doubles as the "no anchor sample yet" marker for the pig branch of DoMove.
    /// </summary>
    private Vector3 _lastPostion = Vector3.zero;
    private bool _isNeedMove;
    private bool _isFaceRight;
    private float petCheckTimer = 0.1f;
    public Transform knifepos;
    public ActorFollowType type;
    private ActorBasicState _petActor;
    /// <summary>
    /// Fixed y used for pig tweens outside the main level; SetActor and UnInit reset it to 0.
    /// </summary>
    private float pigPosy;
    public ActorBasicState Actor
    {
        get
        {
            return _petActor;
        }
        set
        {
            _petActor = value;
        }
    }

    public ActorFollowType Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public int KnifeId
    {
        get
        {
            return _knifeId;
        }

        set
        {
            _knifeId = value;
        }
    }

    public FollowState State
    {
        get
        {
            return _state;
        }

        set
        {
            // Repeated sets raise no event, and entering Idle clears _inAttack so SetAttackState
            // is accepted again.
            if (_state == value) return;
            _state = value;
            if (_state == FollowState.Idle)
            {
                _inAttack = false;
            }
            if (StateChangedEvent != null)
                StateChangedEvent.Invoke(_state);
        }
    }

    public bool IsPreview
    {
        get
        {
            return isPreview;
        }

        set
        {
            isPreview = value;
        }
    }

    public event Callback<FollowState> StateChangedEvent;
    void Awake ()
    {
        _cacheTransform = transform;
        _actorOrienter = transform.GetComponent<ActorOrienter>();
        State = FollowState.Idle;
    }
	
    void OnEnable()
    {
    }
	// Update is called once per frame
	void Update ()
    {
        if (_isNeedMove)
        {
            // Unscaled time keeps facing checks running when timeScale is slowed or zero;
            // subtracting rather than zeroing keeps the overshoot, e.g. 0.13 becomes 0.03.
            timer += Time.unscaledDeltaTime;
            if (timer > petCheckTimer)
            {
                CheckFace();
                timer -= petCheckTimer;
            }
        }
        else
        {
            timer = 0f;
        }
    }

    private void CheckFace()
    {
        // Rounding to one decimal ignores jitter: a last x of 1.04 becomes 1.0 and a new x of 1.08
        // becomes 1.1, so ds = 0.1 and the follower faces right. A ds of 0 keeps the previous
        // facing.
        Vector3 deltaP = _point.baseTransform.position;
        float dx = (float)Math.Round(deltaP.x, 1);
        float lx = (float)Math.Round(_lastPostion.x, 1);
        float ds = dx - lx;
        if (ds > 0)
        {
            _isFaceRight = true;
        }
        else if(ds < 0)
        {
            _isFaceRight = false;
        }
        _lastPostion = deltaP;
    }

    void LateUpdate()
    {
        // Preview pins the state to Idle every frame and skips all movement.
        if (IsPreview)
        {
            State = FollowState.Idle;
            return;
        }
        DoMove();
    }

    public void SetAttackState(FollowState state)
    {
        // Later attack states are ignored until State returns to Idle.
        if (_inAttack) return;
        State = state;
        _inAttack = true;
    }

    public void SetActor(ActorBasicStateLite actorLite,ActorAttachPoint point)
    {
        // The layer is copied from the point's sprite before the null check, so it applies even
        // when actorLite is null. Only the Player and Enemy layers are copied.
        if (point.BaseTransform.GetComponent<SpriteRenderer>() != null && transform.GetComponent<SpriteRenderer>() != null)
        {
            if (point.BaseTransform.GetComponent<SpriteRenderer>().sortingLayerName.Equals("Player"))
            {
                transform.GetComponent<SpriteRenderer>().sortingLayerName = "Player";
            }
            else if (point.BaseTransform.GetComponent<SpriteRenderer>().sortingLayerName.Equals("Enemy"))
            {
                transform.GetComponent<SpriteRenderer>().sortingLayerName = "Enemy";
            }
        }
        if (_actor != null)
        {
            UnInit();
        }
        if (actorLite == null) return;
        _actor = actorLite;
        _point = point;

        // Unlike the other overload, this one leaves _petActor and pigPosy untouched and
        // initializes no knife or pet component.
        _actorOrienter.IsFacingRight = _actor.Orienter.IsFacingRight;
        _isFaceRight = _actor.Orienter.IsFacingRight;
    }
    public void SetActor(ActorBasicState actor, ActorAttachPoint point)
    {
        if (_actor != null)
        {
            UnInit();
        }
        if (actor == null) return;
        pigPosy = 0;
        _petActor = actor;
        _actor = actor;
        _point = point;
        _isFaceRight = _actor.Orienter.IsFacingRight;
        // Here the layer comes from the actor's camp instead of the attach point's sprite.
        if(actor.Attack.Camp == Camp.Player)
        {
            if (transform.GetComponent<SpriteRenderer>() != null)
            {
                transform.GetComponent<SpriteRenderer>().sortingLayerName = "Player";
            }
        }
        else if(actor.Attack.Camp == Camp.Enemy)
        {
            if (transform.GetComponent<SpriteRenderer>() != null)
            {
                transform.GetComponent<SpriteRenderer>().sortingLayerName = "Enemy";
            }
        }

        // The knife and pig types require a KnifeAttack or PetInitializer component on this
        // object.
        if (type == ActorFollowType.Knife)
        {
            GetComponent<KnifeAttack>().SetActor(actor, type);
        }
        else if (type == ActorFollowType.Pig)
        {
            _cacheTransform.GetComponent<PetInitializer>().InitPet(_petActor, type);
        }
        _actorOrienter.IsFacingRight = _actor.Orienter.IsFacingRight;
    }

    private void UnInit()
    {
        if (_actor != null)
        {
            _actor = null;
        }
        if(_activityTweener != null)
        {
            // Killing the tweener makes the next DoMove build a fresh one instead of retargeting
            // the old one.
            _activityTweener.Kill();
            _activityTweener = null;
        }
        pigPosy = 0;
    }

    private void DoMove()
    {
        Vector3 currentPos = transform.position;
        Vector3 targetPos = GetTargetPos();
        if (Type == ActorFollowType.Knife)
        {
            // A stop leaves State unchanged. Idle comes later, from OnComplete, when the
            // still-running tween updates or finishes.
            if ((targetPos - currentPos).sqrMagnitude <= _sqrMagnitude)
            {
                _isStop = true;
                _isCompelete = true;
            }
            else
            {
                _isStop = false;
                _isCompelete = false;
                State = FollowState.run;
            }
            if (_isStop) return;
            _actorOrienter.IsFacingRight = _actor.Orienter.IsFacingRight;
            if (_activityTweener == null)
            {
                // Created only once, with auto-kill off, so later frames can reuse it through
                // ChangeValues. OnUpdate also calls OnComplete, so the Idle check runs on every
                // tween step.
                _activityTweener = _cacheTransform.DOLocalMove(targetPos, _duration).
                    SetEase(activityRollEase).SetAutoKill(false).OnUpdate(OnComplete).OnComplete(OnComplete);
            }
            else
            {
                _activityTweener.ChangeValues(currentPos, targetPos, -1).SetAutoKill(false).OnComplete(OnComplete);
                _activityTweener.Play();
            }
        }
        else if(Type == ActorFollowType.Pig)
        {
            // Pigs compare only horizontal distance. With a target x of 3 and a pig x of 2, the
            // gap of 1.0 is at least 0.6. The first such frame only stores the anchor position,
            // and the next frame starts the run.
            if (Mathf.Abs(targetPos.x - currentPos.x) < 0.6f)
            {
                _isStop = true;
                _isCompelete = true;
                _isNeedMove = false;
                _lastPostion = Vector3.zero;
            }
            else if (_lastPostion == Vector3.zero)
            {
                _lastPostion = _point.baseTransform.position;
            }
            else
            {
                _isNeedMove = true;
                _isStop = false;
                _isCompelete = false;
                State = FollowState.run;
            }
            if (!_isNeedMove)
                return;
            _actorOrienter.IsFacingRight = _isFaceRight;
            if (_isStop)
            {
                _isNeedMove = false;
                _lastPostion = Vector3.zero;
                return;
            }
            if(!LevelManager.Instance.IsMainLevel)
            {
                // Both tween ends get y = pigPosy, so the start and end passed to ChangeValues
                // share one height.
                targetPos = new Vector3(targetPos.x, pigPosy, targetPos.z);
                currentPos = new Vector3(transform.position.x, pigPosy, transform.position.z);
            }
            if (_activityTweener == null)
            {
                // On first creation the pig is snapped straight to the target before its tween
                // starts.
                _cacheTransform.position = targetPos;
                _activityTweener = _cacheTransform.DOLocalMoveX(targetPos.x, _duration).
                    SetEase(activityRollEase).SetAutoKill(false).OnUpdate(OnComplete).OnComplete(OnComplete);
            }
            else
            {
                _activityTweener.ChangeValues(currentPos, targetPos, -1).SetAutoKill(false).OnComplete(OnComplete);
                _activityTweener.Play();
            }
        }
    }

    private void OnComplete()
    {
        // This method serves as both the update and the completion callback, so it acts only after
        // DoMove has marked the move complete. It then syncs facing back to the actor's.
        if (!_isCompelete) return;
        State = FollowState.Idle;
        _actorOrienter.IsFacingRight = _actor.Orienter.IsFacingRight;
        _isFaceRight = _actor.Orienter.IsFacingRight;
    }

    private void OnRun(float target)
    {
        Vector3 currentPos = _cacheTransform.position;
        Vector3 targetPos = GetTargetPos();
        // Uses the same 0.6 horizontal threshold as the pig branch of DoMove; within it, nothing
        // changes.
        if (Mathf.Abs(currentPos.x - targetPos.x) < 0.6)
        {
            return;
        }
        _isStop = false;
        State = FollowState.run;
    }

    private void OnDash(MoveDirection dir)
    {
        _isStop = false;
        State = FollowState.Dash;
    }

    private Vector3 GetTargetPos()
    {
        // Passing the actor's current facing moves the follow slot to the other side when the
        // actor turns.
        return _point.GetFollowPos(type, _actor.Orienter.IsFacingRight, false);
    }

    public void ResetSpriteRender()
    {
        // Only direct children are cleared; grandchildren and this object's own renderer keep
        // their sprites.
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i);
            SpriteRenderer r = child.GetComponent<SpriteRenderer>();
            if (r != null)
            {
                r.sprite = null;
            }
        }
    }
}
