// Stand-in for NGUI's UITweener and TweenPosition: a tween runs on the frame loop from its start
// to its end value over its duration, then raises onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong
    }

    public static UITweener current;

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool _begun;
    private float _startTime;
    private float _factor;
    private float _direction = 1f;

    private float amountPerDelta
    {
        get { return (duration > 0f ? 1f / duration : 1000f) * _direction; }
    }

    protected virtual void Start()
    {
        Update();
    }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!_begun)
        {
            delta = 0f;
            _begun = true;
            _startTime = time + delay;
        }
        if (time < _startTime)
        {
            return;
        }
        // At zero duration the first update adds 0, so the tween ends at its start; NGUI adds a
        // full 1 and ends at its end.
        _factor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (_factor > 1f)
            {
                _factor -= Mathf.FloorToInt(_factor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (_factor > 1f)
            {
                _factor = 1f - (_factor - Mathf.FloorToInt(_factor));
                _direction = -_direction;
            }
            else if (_factor < 0f)
            {
                _factor = -_factor;
                _factor -= Mathf.FloorToInt(_factor);
                _direction = -_direction;
            }
        }
        if (style == Style.Once && (duration == 0f || _factor > 1f || _factor < 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            OnUpdate(_factor, true);
            enabled = false;
            // Unlike NGUI, onFinished is skipped while another tween is current.
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onFinished);
                current = null;
            }
        }
        else
        {
            OnUpdate(_factor, false);
        }
    }

    public void Play(bool forward)
    {
        _direction = forward ? 1f : -1f;
        // Unlike NGUI, replaying does not reset the start time, so the delay counts only on the
        // first run.
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        _begun = false;
        _factor = _direction < 0f ? 1f : 0f;
        OnUpdate(_factor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace)
            {
                transform.position = value;
            }
            else
            {
                transform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }
}
