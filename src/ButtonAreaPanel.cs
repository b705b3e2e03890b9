using UnityEngine;

/// <summary>
/// The buttons at the end of a fight: fight again (after a loss) and leave, back to the main
/// level with the fight's system open again.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ButtonAreaPanel : MonoBehaviour
{
    public UIButton btnRetry;
    public UIButton btnConfirm;

    private SystemType _systemType;

    public OpenClosePanel OpenClosePanel
    {
        get { return GetComponent<OpenClosePanel>(); }
    }

    private void Awake()
    {
        EventDelegate.Add(btnRetry.onClick, OnRetry);
        EventDelegate.Add(btnConfirm.onClick, OnConfirm);
    }

    public void SetButtons(bool isShowRetry, bool isShowConfirm, SystemType systemType)
    {
        _systemType = systemType;
        btnRetry.gameObject.SetActive(isShowRetry);
        // Leaving is always possible; after a loss it sits beside the retry.
        btnConfirm.gameObject.SetActive(isShowConfirm || isShowRetry);
    }

    private void OnRetry()
    {
        OpenClosePanel.ClosePanel();
        Singleton<LevelLoader>.Instance.ReloadLevel();
    }

    private void OnConfirm()
    {
        OpenClosePanel.ClosePanel();
        MainSceneUIManager.SetCurSystem(_systemType);
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        levelMgr.StartLevel(levelMgr.MainLevel, false);
    }
}
