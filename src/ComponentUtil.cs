/*
 * Static helpers that work on a Transform's direct children: finding tagged children, collecting
 * one component type from them, building a dash-joined name path up to the root, and reparenting
 * with a reset local pose. The list-filling methods clear the caller's list before adding, so a
 * list such as cachedChildList can be reused across calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComponentUtil
{
    /// <summary>
    /// Checks direct children only, in sibling order, and returns the first tagged one or null.
    /// Grandchildren are never searched.
    /// </summary>
    public static Transform FindChildWithTag(string tag ,Transform parent)
    {
        int count = parent.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = parent.GetChild(i);
            if (child.gameObject.CompareTag(tag))
            {
                return child;
            }
        }

        return null;
    }

    public static void  FindChildsWithTag(string tag, Transform parent ,  ref List<Transform> childs)
    {
        childs.Clear();
        int count = parent.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = parent.GetChild(i);
            if (child.gameObject.CompareTag(tag))
            {
                childs.Add(child);
            }
        }
    }

    /// <summary>
    /// Recurses to the root first, so names run from root to leaf. A Hand under Body under Root
    /// yields "Root-Body-Hand".
    /// </summary>
    public static string GetFullPrefabHierarchy(Transform refab)
    {
        string ret = string.Empty;
        if (refab.parent != null)
        {
            ret += GetFullPrefabHierarchy(refab.parent) + "-";
        }
        ret += refab.name;

        return ret;
    }

    /// <summary>
    /// Like the tag search, this inspects direct children only. The parent itself and deeper
    /// descendants are not checked.
    /// </summary>
    public static void FindComponentInChildren<T>(Transform parent, ref List<T> components) where T : Component
    {
        components.Clear();
        int count = parent.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = parent.GetChild(i);
            T component = child.GetComponent<T>();
            if (component != null)
            {
                components.Add(component);
            }
        }
    }

    /// <summary>
    /// Setting parent keeps the world pose, so the optional reset puts the child at the parent's
    /// origin with no rotation. Scale is reset to one either way.
    /// </summary>
    public static void AddChild(Transform parent, Transform child, bool clearLocalPositon = true)
    {
        child.parent = parent;
        if (clearLocalPositon)
        {
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
        }
        child.localScale = Vector3.one;
    }

    public static List<Transform> cachedChildList = new List<Transform>();
}
