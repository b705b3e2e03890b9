/*
 * Keeps one row for each defence log entry. Opening the panel asks ArenaMgr for the log, and each
 * OnDefendLogChangedEvent redraws the grid, reusing rows and adding clones of the hidden prefab
 * when more are needed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 防守记录面板: the arena defence log, one ArenaDefendItem a defence. It asks for the log each
/// time it opens.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ArenaRecordPanel : MonoBehaviour
{
    public UIGrid grid;
    public ArenaDefendItem itemPrefab;

    private OpenClosePanel _openClosePanel;
    private List<ArenaDefendItem> _itemList = new List<ArenaDefendItem>();

    void Start()
    {
        itemPrefab.gameObject.SetActive(false);
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
        Singleton<GameManager>.Instance.ArenaMgr.OnDefendLogChangedEvent += UpdateDefendLog;
        // The panel may already be open when Start runs, and then no open event would come, so the
        // handler is called here once to request the log.
        if (_openClosePanel.IsOpened)
        {
            OnPanelStartOpen(null);
        }
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        // When no GameManager is left, nothing is unsubscribed, including the panel event.
        if (gameMgr == null)
        {
            return;
        }
        gameMgr.ArenaMgr.OnDefendLogChangedEvent -= UpdateDefendLog;
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
        }
    }

    private void OnPanelStartOpen(object param)
    {
        Singleton<GameManager>.Instance.ArenaMgr.ReqDefendLog();
    }

    private void UpdateDefendLog()
    {
        List<ArenaDefendInfo> list = Singleton<GameManager>.Instance.ArenaMgr.DefendLogList;
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= _itemList.Count)
            {
                ArenaDefendItem item = Instantiate(itemPrefab) as ArenaDefendItem;
                item.transform.parent = grid.transform;
                item.name = "item" + i;
                _itemList.Add(item);
            }
            _itemList[i].gameObject.SetActive(true);
            _itemList[i].InitArenaDefendItem(list[i]);
        }
        // Rows past the log's length are hidden rather than destroyed, so a longer log reuses them
        // later; for example, 5 rows and 3 entries hide rows 3 and 4.
        for (int i = list.Count; i < _itemList.Count; i++)
        {
            _itemList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }
}
