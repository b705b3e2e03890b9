// Stand-in for NGUI's EventDelegate: a callback kept in a list and called when the list runs.
// As in NGUI, a callback on a MonoBehaviour is kept as its target and method, so a copy made by
// Instantiate calls the copied target.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField]
    private MonoBehaviour mTarget;
    [SerializeField]
    private string mMethodName;
    [SerializeField]
    private bool _oneShot;
    [NonSerialized]
    private Callback _callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        _callback = call;
        mTarget = call.Target as MonoBehaviour;
        mMethodName = call.Method.Name;
    }

    private Callback Get()
    {
        if (_callback == null && mTarget != null)
        {
            MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            _callback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method);
        }
        return _callback;
    }

    /// <summary>Calls the callback; false when there is none.</summary>
    public bool Execute()
    {
        Callback callback = Get();
        if (callback == null)
        {
            return false;
        }
        callback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (del._oneShot)
                {
                    list.Remove(del);
                    continue;
                }
            }
            ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>Adds the callback once; a callback already in the list is not added again.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del.Get() == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        added._oneShot = oneShot;
        list.Add(added);
        return added;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Get() == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
