using System.Collections.Generic;

/// <summary>
/// 系统开启状态: each system manager reports whether its system (or one of its sub groups) is
/// open, and others ask here.
/// </summary>
public class SystemUnlockMgr : GameSystem
{
    // key: system type and sub type
    private Dictionary<long, bool> _unlockStates = new Dictionary<long, bool>();

    public event Callback<SystemType, bool, int> OnSystemUnlockStateChangedEvent;

    public override void OnLogout()
    {
        _unlockStates.Clear();
    }

    public void UpdateSystemUnlockState(SystemType type, bool isUnlock, int subType = 0)
    {
        long key = GetKey(type, subType);
        bool wasUnlock;
        if (_unlockStates.TryGetValue(key, out wasUnlock) && wasUnlock == isUnlock)
        {
            return;
        }
        _unlockStates[key] = isUnlock;
        if (OnSystemUnlockStateChangedEvent != null)
        {
            OnSystemUnlockStateChangedEvent(type, isUnlock, subType);
        }
    }

    /// <summary>
    /// False for a system no manager has reported yet.
    /// </summary>
    public bool IsSystemUnlock(SystemType type, int subType = 0)
    {
        bool isUnlock = false;
        _unlockStates.TryGetValue(GetKey(type, subType), out isUnlock);
        return isUnlock;
    }

    private static long GetKey(SystemType type, int subType)
    {
        return ((long)type << 32) | (uint)subType;
    }
}
