// Stand-in for NGUI's UIPanel: depth, alpha and the clip region a scroll view moves.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    private float _alpha = 1f;

    public int depth { get; set; }

    public float alpha
    {
        get { return _alpha; }
        set { _alpha = Mathf.Clamp01(value); }
    }

    public Vector4 baseClipRegion { get; set; }

    public Vector2 clipOffset { get; set; }
}
