using UnityEngine;

/// <summary>
/// The main screen's button of one system: shown while SystemUnlockMgr reports the system
/// unlocked, hidden while it is locked; a click opens the system's panel through
/// MainSceneUIManager, with the sub-system as the panel's entrance parameter.
/// </summary>
public class SystemButton : MonoBehaviour
{
    public SystemType systemType;
    public int subType;

    public event Callback OnSystemLockStateChangeEvent;

    void Awake()
    {
        Singleton<GameManager>.Instance.SystemUnLockMgr.OnSystemUnlockStateChangedEvent += OnSystemUnlockStateChanged;
    }

    void Start()
    {
        // Goes through the change of state, so that the grid closes up over a hidden button.
        OnSystemUnlockStateChanged(systemType, MainSceneUIManager.IsSystemUnlock(systemType, subType), subType);
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.SystemUnLockMgr.OnSystemUnlockStateChangedEvent -= OnSystemUnlockStateChanged;
        }
    }

    void OnClick()
    {
        MainSceneUIManager uiMgr = MainSceneUIManager.Instance;
        if (uiMgr != null)
        {
            SystemItem systemInfo = uiMgr.GetSystemInfo(systemType);
            MainSceneUIManager.SetCurSystem(systemType);
            uiMgr.OpenPanel(systemInfo.panelType, systemInfo.isExclusive, subType);
        }
    }

    private void OnSystemUnlockStateChanged(SystemType type, bool isUnlock, int offset)
    {
        if (type != systemType || offset != subType || gameObject.activeSelf == isUnlock)
        {
            return;
        }
        gameObject.SetActive(isUnlock);
        if (OnSystemLockStateChangeEvent != null)
        {
            OnSystemLockStateChangeEvent();
        }
    }
}
