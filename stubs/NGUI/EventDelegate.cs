// Stand-in for NGUI's EventDelegate: a callback kept in a list and called when the list runs.
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // Serialized, as the inspector's target and method are: a prefab's delegate is copied onto
    // the instance.
    [UnityEngine.SerializeField]
    private Callback _callback;
    [UnityEngine.SerializeField]
    private bool _oneShot;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    /// <summary>Calls the callback; false when there is none.</summary>
    public bool Execute()
    {
        if (_callback == null)
        {
            return false;
        }
        _callback();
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
            if (del != null && del._callback == callback)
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
            if (del != null && del._callback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
