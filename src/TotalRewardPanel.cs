using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists a set of rewards as item icons. The first ItemIconInfo under the grid is the template
/// for extra icons.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class TotalRewardPanel : MonoBehaviour
{
    public UIGrid grid;
    public UILabel titleLabel;
    public UIButton closeBtn;

    private OpenClosePanel _openClosePanel;
    private List<ItemIconInfo> _itemList = new List<ItemIconInfo>();
    private ItemIconInfo _itemTemplate;

    void Awake()
    {
        if (grid == null || titleLabel == null || closeBtn == null)
        {
            if (Global.DEBUG)
                Debug.LogError("TotalRewardPanel component not bind!");
        }
        grid.GetComponentsInChildren(_itemList);
        _itemTemplate = _itemList[0];
        _openClosePanel = GetComponent<OpenClosePanel>();
        EventDelegate.Add(closeBtn.onClick, OnCloseClick);
    }

    /// <summary>
    /// A null title keeps the title the panel already shows.
    /// </summary>
    public void Init(List<RewardItem> rewardList, string title)
    {
        if (title != null)
        {
            titleLabel.text = title;
        }

        int i = 0;
        for (; i < rewardList.Count; i++)
        {
            ItemIconInfo item;
            if (i < _itemList.Count)
            {
                item = _itemList[i];
            }
            else
            {
                Transform trans = _itemTemplate.transform;
                item = Instantiate<ItemIconInfo>(_itemTemplate, trans.position, trans.rotation);
                item.transform.parent = trans.parent;
                item.transform.localScale = trans.localScale;
                _itemList.Add(item);
            }
            item.gameObject.SetActive(true);
            item.SetItem(rewardList[i].itemId, rewardList[i].itemCount);
        }
        // Icons left over from a longer list are hidden, not destroyed.
        for (; i < _itemList.Count; i++)
        {
            _itemList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }

    void OnCloseClick()
    {
        _openClosePanel.ClosePanel();
    }
}
