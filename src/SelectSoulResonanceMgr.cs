/*
 * Holds up to three chosen soul resonance ids in the order they were picked, and picking a fourth
 * drops the oldest. Select and UnSelect raise SelectEvent only when the list changes.
 * ConfirmSelect just forwards the caller's flag to listeners. Init replaces the contents with a
 * copy of the caller's ids, and only the initial login clears them.
 */
using System.Collections.Generic;

public class SelectSoulResonanceMgr : GameSystem
{
    public event Callback SelectEvent;
    public event Callback<bool> ConfirmSelectEvent;

    private List<int> _soulResonanceList = new List<int>();
    public List<int> SoulResonanceList
    {
        get
        {
            return _soulResonanceList;
        }
    }

    public override void Destroy()
    {
        // Do nothing
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            // Later logins keep the current choice, and only the initial one starts empty.
            return;
        }

        _soulResonanceList.Clear();
    }

    public void Init(List<int> soulResonanceList)
    {
        _soulResonanceList.Clear();
        _soulResonanceList.AddRange(soulResonanceList);
    }

    public void Select(int soulResonanceId)
    {
        if (_soulResonanceList.Contains(soulResonanceId))
        {
            return;
        }

        // The oldest pick is evicted. For example, [4, 7, 9] plus 2 becomes [7, 9, 2].
        if (_soulResonanceList.Count == 3)
        {
            _soulResonanceList.RemoveAt(0);
        }
        _soulResonanceList.Add(soulResonanceId);
        if (SelectEvent != null)
        {
            SelectEvent();
        }
    }

    public void UnSelect(int soulResonanceId)
    {
        int idx = _soulResonanceList.IndexOf(soulResonanceId);
        if (idx < 0)
        {
            return;
        }

        _soulResonanceList.RemoveAt(idx);
        if (SelectEvent != null)
        {
            SelectEvent();
        }
    }

    public bool IsSelected(int soulResonanceId)
    {
        return _soulResonanceList.Contains(soulResonanceId);
    }

    public void ConfirmSelect(bool isConfirm)
    {
        if (ConfirmSelectEvent != null)
        {
            ConfirmSelectEvent(isConfirm);
        }
    }
}
