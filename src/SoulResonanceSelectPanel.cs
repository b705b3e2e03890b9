/*
 * Fills the panel's slots from the unlocked soul resonances each time the panel starts opening,
 * and starts the selection manager from the id list passed in as the open parameter. Clicking a
 * slot toggles that id in the selection manager, whose SelectEvent rewrites the label of selected
 * ids. Confirm and close both call ConfirmSelect, with true or false, and then close the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玄羽共鸣选择: the player's soul resonances, up to three picked (SelectSoulResonanceMgr, starting
/// from the open parameter's ids), then confirmed or dropped.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class SoulResonanceSelectPanel : MonoBehaviour
{
    public List<SoulResonanceIco> itemList;
    public UILabel labSelected;
    public UIButton btnConfirm;
    public UIButton btnClose;

    private OpenClosePanel _openClosePanel;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(btnConfirm.onClick, OnConfirmClick);
        EventDelegate.Add(btnClose.onClick, OnCloseClick);
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].ClickEvent += OnItemClick;
        }
        // Selection changes made anywhere, not just through this panel's clicks, refresh the
        // label.
        GameManager.Instance.SelectSoulResonanceMgr.SelectEvent += UpdateSelected;
    }

    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            // GameManager may already be gone at teardown, so the unsubscribe checks for it first.
            gameMgr.SelectSoulResonanceMgr.SelectEvent -= UpdateSelected;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        GameManager gameMgr = GameManager.Instance;
        // A parameter that is null or not a List<int> starts the selection empty.
        gameMgr.SelectSoulResonanceMgr.Init(param as List<int> ?? new List<int>());
        List<int> ids = gameMgr.SoulResonanceMgr.SoulResonanceIds;
        // Slot i shows the i-th unlocked id. With 5 slots and 3 unlocked ids, slots 3 and 4 are
        // reset to empty; any ids past the slot count get no slot.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i < ids.Count)
            {
                itemList[i].UpdateSoulResonance(ids[i]);
            }
            else
            {
                itemList[i].ResetEmptySkill();
            }
        }
        // Shows the starting selection before any click.
        UpdateSelected();
    }

    private void OnItemClick(int soulResonanceId)
    {
        SelectSoulResonanceMgr mgr = GameManager.Instance.SelectSoulResonanceMgr;
        // A click toggles: a selected id is unselected, and any other id is passed to Select.
        if (mgr.IsSelected(soulResonanceId))
        {
            mgr.UnSelect(soulResonanceId);
        }
        else
        {
            mgr.Select(soulResonanceId);
        }
    }

    private void UpdateSelected()
    {
        List<int> selected = GameManager.Instance.SelectSoulResonanceMgr.SoulResonanceList;
        // Selected ids joined by commas, so ids 3 and 7 show as "3,7".
        labSelected.text = string.Join(",", selected.ConvertAll(id => id.ToString()).ToArray());
    }

    private void OnConfirmClick()
    {
        GameManager.Instance.SelectSoulResonanceMgr.ConfirmSelect(true);
        _openClosePanel.Close();
    }

    private void OnCloseClick()
    {
        GameManager.Instance.SelectSoulResonanceMgr.ConfirmSelect(false);
        _openClosePanel.Close();
    }
}
