// Stand-in for NGUI's UIGrid: lays out its active children in cells, sorted as asked, on
// Reposition, on Start and on the Update after repositionNow is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public Comparison<Transform> onCustomSort;

    private bool _reposition;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                _reposition = true;
                enabled = true;
            }
        }
    }

    private void Start()
    {
        Reposition();
    }

    /// <summary>
    /// NGUI's grid turns itself off after Start and after each Update's layout; this one stays
    /// enabled and lays out only while the flag is set.
    /// </summary>
    private void Update()
    {
        if (_reposition)
        {
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            // This is an ordinal comparison, while NGUI sorts names with string.Compare, which is
            // culture-aware, so some names can come out in a different order.
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        else if (sorting == Sorting.Horizontal)
        {
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        }
        else if (sorting == Sorting.Vertical)
        {
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        else if (sorting == Sorting.Custom && onCustomSort != null)
        {
            list.Sort(onCustomSort);
        }
        return list;
    }

    public virtual void Reposition()
    {
        _reposition = false;
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
