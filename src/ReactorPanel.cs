/*
 * Panel that makes one item of composeItemId per click and shows both how many could be made and
 * what the reactor last gave. Awake hooks the panel's open event, the compose button and two
 * GameManager events; OnDestroy removes the two GameManager handlers when GameManager still
 * exists. Each time the panel opens, the reward label is cleared and the max-count label is
 * recomputed. While the panel is open, any item change also recomputes it, so the count follows
 * the stock as materials are used.
 */
using UnityEngine;

/// <summary>
/// 反应堆: composes the item of the panel's recipe from its material, one at a time, and shows what
/// the reactor gave.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ReactorPanel : MonoBehaviour
{
    /// <summary>
    /// Item id used for both the max-count query and the compose request; 5402 unless set in the
    /// inspector.
    /// </summary>
    public int composeItemId = 5402;
    public UILabel labMaxCount;
    public UILabel labReward;
    public UIButton btnCompose;

    private OpenClosePanel _openClosePanel;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(btnCompose.onClick, OnComposeClick);
        GameManager gameMgr = GameManager.Instance;
        gameMgr.ReactorMgr.OnReactorRewardEvent += OnReactorReward;
        gameMgr.ItemMgr.OnItemInfoChangedEvent += OnItemInfoChanged;
    }

    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.ReactorMgr.OnReactorRewardEvent -= OnReactorReward;
            gameMgr.ItemMgr.OnItemInfoChangedEvent -= OnItemInfoChanged;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        labReward.text = string.Empty;
        UpdateMaxCount();
    }

    private void OnItemInfoChanged(ItemInfo info, int oldCount)
    {
        // While the panel is closed the refresh is skipped; OnOpenPanelStart recomputes the count
        // on the next open, so the label is not left stale.
        if (_openClosePanel.IsOpened)
        {
            UpdateMaxCount();
        }
    }

    private void UpdateMaxCount()
    {
        labMaxCount.text = ReactorMgr.GetMaxComposeCount(composeItemId).ToString();
    }

    private void OnComposeClick()
    {
        // Asks for exactly one item. When ReqReactor returns false, tip 101761 is shown. The
        // reward label changes only later, through OnReactorRewardEvent.
        if (!GameManager.Instance.ReactorMgr.ReqReactor(ReactorType.Compose, composeItemId, 1))
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(101761));
        }
    }

    private void OnReactorReward(ReactorType type, ItemInfo info)
    {
        // The reward type is not checked, so any reactor reward fills this label; a reward of 3
        // shows as "<item name> x3".
        labReward.text = string.Format("{0} x{1}", LanUtil.GetLanStr(ConfigManager.Instance.Item.GetConfigById(info.ItemId).ItemName), info.ItemCount);
    }
}
