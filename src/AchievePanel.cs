/*
 * Shows one AchievementItem per achievement id that AchievementMgr holds, in ascending id order.
 * Each time the panel starts opening, it reuses the items made on earlier opens, clones more from
 * the template when there are more ids, and refreshes each one. Between opens, change events from
 * AchievementMgr refresh only the item whose id changed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 成就面板: one AchievementItem a achievement of the player, refreshed as they change.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class AchievePanel : MonoBehaviour
{
    public UIGrid grid;
    public AchievementItem itemPrefab;

    private List<AchievementItem> _itemList = new List<AchievementItem>();

    void Awake()
    {
        // Hides the template, so its clones also start inactive and are switched on one by one as
        // they are filled.
        itemPrefab.gameObject.SetActive(false);
        GetComponent<OpenClosePanel>().OnOpenStartEvent += OnPanelStartOpen;
        Singleton<GameManager>.Instance.AchievementMgr.OnAchievementChangedEvent += OnAchievementChanged;
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        // Skips unsubscribing when no GameManager instance is found.
        if (gameMgr != null)
        {
            gameMgr.AchievementMgr.OnAchievementChangedEvent -= OnAchievementChanged;
        }
    }

    private void OnPanelStartOpen(object param)
    {
        List<int> ids = Singleton<GameManager>.Instance.AchievementMgr.GetAchievementIds();
        for (int i = 0; i < ids.Count; i++)
        {
            if (i >= _itemList.Count)
            {
                AchievementItem item = Instantiate(itemPrefab) as AchievementItem;
                item.transform.parent = grid.transform;
                item.name = "item" + i;
                _itemList.Add(item);
            }
            _itemList[i].gameObject.SetActive(true);
            _itemList[i].UpdateAchievement(ids[i]);
        }
        grid.Reposition();
    }

    private void OnAchievementChanged(int id)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i].AchievementId == id)
            {
                _itemList[i].UpdateAchievement(id);
            }
        }
    }
}
