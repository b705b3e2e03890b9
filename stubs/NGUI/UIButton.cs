// Stand-in for NGUI's UIButton: onClick handlers called on the "OnClick" message, the button's
// colours and its normal sprite shown on the target's UISprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool _colliderEnabled = true;
    private Color _defaultColor = Color.white;
    private string _normalSprite;

    /// <summary>Enabled and clickable; setting it turns the button's collider on or off.</summary>
    public bool isEnabled
    {
        get { return enabled && _colliderEnabled; }
        set
        {
            // Only a flag is kept and no collider is switched, unlike NGUI, and the widget's
            // colour changes at once rather than through a tween.
            _colliderEnabled = value;
            UIWidget widget = TargetWidget();
            if (widget != null)
            {
                widget.color = value ? _defaultColor : disabledColor;
            }
        }
    }

    public Color defaultColor
    {
        get { return _defaultColor; }
        set
        {
            _defaultColor = value;
            UIWidget widget = TargetWidget();
            if (widget != null && isEnabled)
            {
                widget.color = value;
            }
        }
    }

    public string normalSprite
    {
        get { return _normalSprite; }
        set
        {
            _normalSprite = value;
            UISprite sprite = Target().GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(value))
            {
                sprite.spriteName = value;
            }
        }
    }

    private GameObject Target()
    {
        return tweenTarget != null ? tweenTarget : gameObject;
    }

    private UIWidget TargetWidget()
    {
        return Target().GetComponent<UIWidget>();
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            // Unlike NGUI, current is cleared even when a handler throws.
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}
