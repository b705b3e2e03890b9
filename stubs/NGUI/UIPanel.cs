// Stand-in for NGUI's UIPanel: depth, alpha and the clip region a scroll view moves.
using UnityEngine;

public class UIPanel : MonoBehaviour
{

    public int depth { get; set; }

    public Vector4 baseClipRegion { get; set; }

    public Vector2 clipOffset { get; set; }
}
