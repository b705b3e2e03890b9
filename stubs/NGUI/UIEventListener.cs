// Stand-in for NGUI's UIEventListener: delegates called on the "OnClick" and "OnPress" messages.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void BoolDelegate(GameObject go, bool state);

    /// <summary>
    /// NGUI's UIEventListener also offers hover, select, drag and other delegates.
    /// </summary>
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
