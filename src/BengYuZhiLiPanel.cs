/*
 * Shows the current character's BengYuId as the step and, on click, sends a level-up command for
 * that character, showing a tip text when the result is not Success. The label is refreshed when
 * the panel starts opening and, while it is open, on each info change from BengYuZhiLiMgr.
 */
using UnityEngine;

/// <summary>
/// 崩玉之力: the current character's training step and the button that trains it one step.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class BengYuZhiLiPanel : MonoBehaviour
{
    public UILabel labStep;
    public UIButton btnUpgrade;

    private OpenClosePanel _openClosePanel;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(btnUpgrade.onClick, OnUpgradeClick);
        GameManager.Instance.BengYuZhiLiMgr.InfoChangedEvent += OnInfoChanged;
    }

    /// <summary>
    /// Unsubscribes only when GameManager.Instance still exists, so a manager that is already gone
    /// is not touched.
    /// </summary>
    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.BengYuZhiLiMgr.InfoChangedEvent -= OnInfoChanged;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        UpdateStep();
    }

    private void OnInfoChanged(ChangeType type, int charId)
    {
        // Changes while closed are skipped; the next open refreshes through OnOpenPanelStart.
        if (_openClosePanel.IsOpened)
        {
            UpdateStep();
        }
    }

    private void UpdateStep()
    {
        MainPlayer player = GameManager.Instance.MainPlayer;
        labStep.text = player.GetCharacterById(player.CurCharacter).BengYuId.ToString();
    }

    private void OnUpgradeClick()
    {
        UpGradeResult result = GameManager.Instance.BengYuZhiLiMgr.OnLevelUpCommand(GameManager.Instance.MainPlayer.CurCharacter);
        if (result != UpGradeResult.Success)
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(TipId(result)));
        }
    }

    /// <summary>
    /// Maps each failure to a language key; any other result, including unlisted ones, falls back
    /// to the last key.
    /// </summary>
    private static int TipId(UpGradeResult result)
    {
        switch (result)
        {
            case UpGradeResult.NotOpen:
                return 101771;
            case UpGradeResult.MaxLevel:
                return 101772;
            case UpGradeResult.CharacterLocked:
                return 101773;
            case UpGradeResult.NotMaterial:
                return 101774;
            default:
                return 101775;
        }
    }
}
