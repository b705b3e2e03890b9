// Stand-in for NGUI's UIToggle: a checked state that runs onChange when it changes; toggles of
// one group act as radio buttons; a click flips the state.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> _list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool _isActive = true;
    private bool _begun;

    public bool value
    {
        get { return _begun ? _isActive : startsActive; }
        set
        {
            if (!_begun)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    private void OnEnable()
    {
        _list.Add(this);
    }

    private void OnDisable()
    {
        _list.Remove(this);
    }

    private void Start()
    {
        _isActive = !startsActive;
        _begun = true;
        Set(startsActive);
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (!_begun)
        {
            _isActive = state;
            startsActive = state;
            return;
        }
        if (_isActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle other in _list.ToArray())
            {
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        // Only the state and onChange change here; NGUI's toggle also fades its activeSprite in or
        // out and plays its activeAnimation.
        _isActive = state;
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}
