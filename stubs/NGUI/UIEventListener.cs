// Stand-in for NGUI's UIEventListener: a delegate called on the "OnClick" message.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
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
