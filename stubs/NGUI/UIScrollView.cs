// Stand-in for NGUI's UIScrollView: moves its content by a drag amount within the bounds of the
// widgets under it, against the view of its UIPanel's clip region (the screen when there is none).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted
    }

    public Movement movement = Movement.Horizontal;
    public bool disableDragIfFits;

    private bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    private bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    public bool shouldMoveVertically
    {
        get
        {
            float minY, maxY, minX, maxX;
            if (!Bounds(out minX, out maxX, out minY, out maxY))
            {
                return false;
            }
            return Mathf.RoundToInt(maxY - minY - ViewSize().y) > 0;
        }
    }

    /// <summary>Scrolls to the top left of the content.</summary>
    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    /// <summary>x from the left (0) to the right (1), y from the top (0) to the bottom (1).</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        float minX, maxX, minY, maxY;
        if (!Bounds(out minX, out maxX, out minY, out maxY))
        {
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        Vector2 view = ViewSize();
        Vector4 clip = panel != null ? panel.baseClipRegion : Vector4.zero;
        Vector2 offset = panel != null ? panel.clipOffset : Vector2.zero;
        float centerX = clip.x + offset.x;
        float centerY = clip.y + offset.y;
        float ox = Mathf.Lerp(minX + view.x * 0.5f, maxX - view.x * 0.5f, x);
        float oy = Mathf.Lerp(maxY - view.y * 0.5f, minY + view.y * 0.5f, y);
        Vector3 pos = transform.localPosition;
        if (canMoveHorizontally)
        {
            pos.x += centerX - ox;
            centerX = ox;
        }
        if (canMoveVertically)
        {
            pos.y += centerY - oy;
            centerY = oy;
        }
        transform.localPosition = pos;
        if (panel != null)
        {
            panel.clipOffset = new Vector2(centerX - clip.x, centerY - clip.y);
        }
    }

    private Vector2 ViewSize()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null && panel.baseClipRegion.z > 0f && panel.baseClipRegion.w > 0f)
        {
            return new Vector2(panel.baseClipRegion.z, panel.baseClipRegion.w);
        }
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>The extent of the active widgets under the view, in its local space (centred pivots).</summary>
    private bool Bounds(out float minX, out float maxX, out float minY, out float maxY)
    {
        minX = minY = float.MaxValue;
        maxX = maxY = float.MinValue;
        bool any = false;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            Vector3 p = transform.InverseTransformPoint(w.transform.position);
            minX = Mathf.Min(minX, p.x - w.width * 0.5f);
            maxX = Mathf.Max(maxX, p.x + w.width * 0.5f);
            minY = Mathf.Min(minY, p.y - w.height * 0.5f);
            maxY = Mathf.Max(maxY, p.y + w.height * 0.5f);
            any = true;
        }
        return any && minX != maxX && minY != maxY;
    }
}
