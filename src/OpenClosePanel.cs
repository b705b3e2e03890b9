/*
 * Shows and hides a UIPanel through open and close sequences. Open activates the object, then
 * raises the start event and UIManager's start hook at once. The finished event and hook follow
 * after tweenDuration of real time, or immediately with noTween or when the object is inactive in
 * the hierarchy. Close mirrors this and deactivates the object at its finish. Awake registers the
 * panel with UIManager under panelType, resolving the type from the prefab name when it is unset,
 * and OnDestroy unregisters it; the next Open or Close cancels any pending finish.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Opens and closes a panel: shows it, raises the start events, and after the open/close tween
/// (none with noTween) the finished events. Reports every step to UIManager, where it registers
/// under its panel type.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class OpenClosePanel : MonoBehaviour
{
    /// <summary>
    /// None means Awake resolves the type from the prefab name; a panel still None afterwards is
    /// never registered.
    /// </summary>
    public PanelType panelType = PanelType.None;
    public PanelGroup panelGroup = PanelGroup.Main;
    /// <summary>
    /// Seconds of unscaled time between the start and the finish of an open or close.
    /// </summary>
    public float tweenDuration = 0.2f;
    /// <summary>A panel shown by its scene or prefab rather than by UIManager opens itself.</summary>
    public bool openOnStart = false;

    /// <summary>
    /// True from the start of Open until the start of Close, not only once the wait has finished.
    /// </summary>
    private bool _isOpened;
    /// <summary>
    /// Set from Open's last prePanel argument; null when the panel was opened without one.
    /// </summary>
    private OpenClosePanel _prePanel;
    /// <summary>
    /// Handle of the pending finish wait so StopTween can cancel it; null when nothing is pending.
    /// </summary>
    private Coroutine _tweenCoroutine;

    public event Callback<object> OnOpenStartEvent;
    public event Callback OnOpenFinishedEvent;
    public event Callback OnCloseStartEvent;
    public event Callback OnCloseFinishedEvent;

    public PanelType PanelType
    {
        get
        {
            return panelType;
        }
    }

    public PanelGroup PanelGroup
    {
        get
        {
            return panelGroup;
        }
    }

    public bool IsOpened
    {
        get
        {
            return _isOpened;
        }
    }

    public OpenClosePanel PrePanel
    {
        get
        {
            return _prePanel;
        }
    }

    public UIPanel Panel
    {
        get
        {
            // GetComponent runs on every access; RequireComponent keeps a UIPanel on the object.
            return GetComponent<UIPanel>();
        }
    }

    void Awake()
    {
        UIManager uiMgr = Singleton<UIManager>.Instance;
        // Without a UIManager the panel neither resolves its type nor registers.
        if (uiMgr == null)
        {
            return;
        }
        // A panel made from a prefab whose type is not set takes the type UIManager configures for
        // that prefab name.
        if (panelType == PanelType.None)
        {
            // Instantiate appends (Clone) to the object name, so ArenaPanel(Clone) becomes
            // ArenaPanel before it is compared with each configured prefab name; the first match
            // wins.
            string prefabName = name.Replace("(Clone)", string.Empty);
            foreach (PanelType type in System.Enum.GetValues(typeof(PanelType)))
            {
                if (type != PanelType.None && uiMgr.FindPanlePrefabConfig(type).name == prefabName)
                {
                    panelType = type;
                    break;
                }
            }
        }
        if (panelType != PanelType.None)
        {
            uiMgr.RegisterPanel(panelType, this);
        }
    }

    void Start()
    {
        // Start runs once, after Awake; an Open called before it leaves _isOpened true, so the
        // panel stays shown instead of being hidden here.
        if (openOnStart && !_isOpened)
        {
            Open(true);
        }
        else if (!_isOpened)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr != null && panelType != PanelType.None)
        {
            uiMgr.UnregisterPanel(panelType, this);
        }
    }

    public void Open(bool noTween = false, object param = null, OpenClosePanel prePanel = null)
    {
        // State is set and the object activated before any event fires, so start handlers see an
        // open, active panel.
        _prePanel = prePanel;
        _isOpened = true;
        gameObject.SetActive(true);
        // Cancels a pending close finish, which would otherwise deactivate the panel that was just
        // opened.
        StopTween();
        if (OnOpenStartEvent != null)
        {
            OnOpenStartEvent(param);
        }
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr != null)
        {
            uiMgr.OnPanelStartOpen(this);
        }
        // A coroutine cannot start on an object inactive in the hierarchy, for example one under a
        // hidden parent, so the finish runs at once.
        if (noTween || !gameObject.activeInHierarchy)
        {
            FinishOpen();
        }
        else
        {
            _tweenCoroutine = StartCoroutine(TweenThen(FinishOpen));
        }
    }

    public void OpenPanel()
    {
        Open();
    }

    /// <summary>
    /// A panel that is not open is only hidden.
    /// </summary>
    public void Close(bool noTween = false)
    {
        // Closing a panel that is not open raises no events and calls no UIManager hooks.
        if (!_isOpened)
        {
            gameObject.SetActive(false);
            return;
        }
        // Cleared before the events, so a Close called from a close handler takes the early return
        // instead of running twice.
        _isOpened = false;
        StopTween();
        if (OnCloseStartEvent != null)
        {
            OnCloseStartEvent();
        }
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr != null)
        {
            uiMgr.OnPanelStartClose(this);
        }
        // Same rule as in Open: with no tween, or with the object inactive in the hierarchy, the
        // finish runs immediately.
        if (noTween || !gameObject.activeInHierarchy)
        {
            FinishClose();
        }
        else
        {
            _tweenCoroutine = StartCoroutine(TweenThen(FinishClose));
        }
    }

    public void ClosePanel()
    {
        Close();
    }

    private IEnumerator TweenThen(Callback finish)
    {
        // Waits in real time, so a timeScale of zero does not leave the panel stuck
        // mid-transition.
        yield return new WaitForSecondsRealtime(tweenDuration);
        // Cleared before finish runs, so a handler that opens or closes again starts a fresh wait
        // without StopTween stopping this running coroutine.
        _tweenCoroutine = null;
        finish();
    }

    private void StopTween()
    {
        if (_tweenCoroutine != null)
        {
            StopCoroutine(_tweenCoroutine);
            _tweenCoroutine = null;
        }
    }

    private void FinishOpen()
    {
        if (OnOpenFinishedEvent != null)
        {
            OnOpenFinishedEvent();
        }
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr != null)
        {
            uiMgr.OnPanelFinishOpen(this);
        }
    }

    private void FinishClose()
    {
        // The object is deactivated before the finished event and the UIManager hook run.
        gameObject.SetActive(false);
        if (OnCloseFinishedEvent != null)
        {
            OnCloseFinishedEvent();
        }
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr != null)
        {
            uiMgr.OnPanelFinishClose(this);
        }
    }
}
