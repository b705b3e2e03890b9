/*
 * Shows a fight's rewards as text lines under a title, turning each item id into its localized
 * name through the item table. The OpenClosePanel required on the same object is what the close
 * button closes. Awake captures the label's starting title so later calls can fall back to it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rewards of a fight, one item a line under a title; EnableCloseTrigger lets a click close
/// it.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class RewardItemPanel : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel rewardLabel;
    public UIButton closeTrigger;

    public OpenClosePanel OpenClosePanel
    {
        // Calls GetComponent on every access; RequireComponent guarantees the component is there.
        get { return GetComponent<OpenClosePanel>(); }
    }

    public bool EnableCloseTrigger
    {
        get { return closeTrigger.gameObject.activeSelf; }
        set { closeTrigger.gameObject.SetActive(value); }
    }

    private string _defaultTitle;

    private void Awake()
    {
        // Captured before any SetReward call changes the label, so a null title restores the
        // original text.
        _defaultTitle = titleLabel.text;
        EventDelegate.Add(closeTrigger.onClick, OnCloseTrigger);
    }

    private void OnCloseTrigger()
    {
        OpenClosePanel.ClosePanel();
    }

    public void SetReward(List<ItemInfo> rewards, string title)
    {
        List<RewardItem> items = new List<RewardItem>();
        for (int i = 0; i < rewards.Count; ++i)
        {
            RewardItem item;
            item.itemId = rewards[i].ItemId;
            item.itemCount = rewards[i].ItemCount;
            items.Add(item);
        }
        SetReward(items, title);
    }

    /// <summary>
    /// A null title keeps the panel's own title text.
    /// </summary>
    public void SetReward(List<RewardItem> rewards, string title)
    {
        titleLabel.text = title != null ? title : _defaultTitle;
        List<string> lines = new List<string>();
        for (int i = 0; i < rewards.Count; ++i)
        {
            ItemConfig config = Singleton<ConfigManager>.Instance.Item.GetConfigById(rewards[i].itemId);
            // An id missing from the item table shows the raw id, e.g. id 1001 with count 3 gives
            // "1001 x3".
            string name = config == null ? rewards[i].itemId.ToString() : LanUtil.GetLanStr(config.ItemName);
            lines.Add(name + " x" + rewards[i].itemCount);
        }
        // An empty reward list leaves the label empty.
        rewardLabel.text = string.Join("\n", lines.ToArray());
    }
}
