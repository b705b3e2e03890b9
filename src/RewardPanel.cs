/*
 * Lists received rewards as icons, built by ItemIconList from a hidden template into the grid,
 * under an optional title. UpdateReward stores a close callback, which runs when the
 * OpenClosePanel starts closing, whether it was closed from the button or elsewhere. Awake checks
 * every bound reference and skips all setup when one is missing, so OnDestroy must handle the
 * missing panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows received rewards, one pooled icon each, with an optional title, a callback when the
/// panel closes and the reward effect.
/// </summary>
public class RewardPanel : MonoBehaviour
{
    public UILabel labTitle;
    public UIGrid grid;
    public ItemIconInfo templateItem;
    public GameObject rewardEffect;
    public UIButton btnClose;

    private OpenClosePanel _openClosePanel;
    private ItemIconList _itemIconList = new ItemIconList();
    private List<RewardItem> _rewardItems = new List<RewardItem>();
    private string _defaultTitle;
    private Callback _onClose;

    private void Awake()
    {
        // On a failed bind, _openClosePanel stays null and no events are hooked.
        if (labTitle == null || grid == null || templateItem == null || rewardEffect == null || btnClose == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("RewardPanel bind error");
            }
            return;
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        // Unsubscribed in OnDestroy, so the panel holds no handler after this object is gone.
        _openClosePanel.OnCloseStartEvent += OnCloseStart;
        _defaultTitle = labTitle.text;
        // The template only serves as the source for icons and stays hidden itself.
        templateItem.gameObject.SetActive(false);
        EventDelegate.Add(btnClose.onClick, OnClose);
    }

    private void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnCloseStartEvent -= OnCloseStart;
        }
    }

    public void UpdateReward(List<ItemInfo> items, string title = null, Callback onClose = null, bool showEffect = true)
    {
        // The same list is reused on every call, so the items passed in are copied and not kept.
        _rewardItems.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            RewardItem item = new RewardItem();
            item.itemId = items[i].ItemId;
            item.itemCount = items[i].ItemCount;
            _rewardItems.Add(item);
        }
        UpdateReward(_rewardItems, title, onClose, showEffect);
    }

    /// <summary>
    /// A null title keeps the panel's own title text.
    /// </summary>
    public void UpdateReward(List<RewardItem> items, string title = null, Callback onClose = null, bool showEffect = true)
    {
        labTitle.text = title != null ? title : _defaultTitle;
        // Each call replaces the stored callback, so an earlier one that has not run yet is
        // dropped.
        _onClose = onClose;
        rewardEffect.SetActive(showEffect);

        // Fills the icon at index i from items[i] for as many icons as there are items.
        _itemIconList.Show(templateItem, grid, items.Count, (iconInfo, i) => iconInfo.SetItem(items[i].itemId, items[i].itemCount));
    }

    private void OnClose()
    {
        _openClosePanel.Close(false);
    }

    /// <summary>
    /// The callback runs once, for the rewards it was given with.
    /// </summary>
    private void OnCloseStart()
    {
        // The field is cleared before the call, so a callback that calls UpdateReward again keeps
        // its new callback instead of having it wiped.
        Callback onClose = _onClose;
        _onClose = null;
        if (onClose != null)
        {
            onClose();
        }
    }
}
