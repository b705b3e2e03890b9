/*
 * Builds a scrolling list of per-day reward rows from the NewContinueChargeDayMgr's ChrageInfoList
 * and refreshes it when the panel starts opening or the manager reports a change. Awake creates
 * one row per list entry from a template, wires the close button and subscribes to the manager's
 * close, change and tick events. OnDestroy removes those three subscriptions. Each refresh resizes
 * the row pool to the current list and pushes each info into the row at the same index. It then
 * applies reward states by matching row Day to info Id, repositions the grid and centers on the
 * row for the manager's CanReward day. Tick and change events are ignored while the panel is
 * closed.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewChrageDayPanel : MonoBehaviour
{
    public UIGrid uiGrid;
    public newContinueChargeDayItem templateRewardItem;
    public UICenterOnChild centerOnChild;
    public float rewardItemDistance;
    public GameObject leijiObj;
    List<newContinueChargeDayItem> _rewardList;
    OpenClosePanel _openClosePanel;
    RewardPanel _rewardPanel;
    List<RewardItem> _rewardedItemList = new List<RewardItem>();
    public UIButton closeBtn;
    public UILabel labelProgress;
    public UISlider progress;
    public UILabel timeLabel;
    public UILabel ruleLabel;
    public UILabel leijiRuleLabel;
    List<newContinueChargeDayItemIcon> _leiChongRewardList = new List<newContinueChargeDayItemIcon>();
    public UIWidget zhuWidget;
    public UIPanel zhuLeiJi;
    public Vector4 haveLeiJiVector4;/*主面板在有累计奖励时的尺寸*/
    public Vector4 noLeiJiVector4;/*主面板在无累计奖励时的尺寸*/
    public GameObject btnR;/*整个右上角的按钮的父物体*/
    public Vector3 btnRHaveLeiJiVector2;/*整个右上角按钮在有累计奖励时的位置*/
    public Vector3 btnRNoLeiJiVector2;/*整个右上角按钮在没有累计奖励时的位置*/

    public UIWidget leiJiWideget;
    public Vector3 leiJiTitlePos;/*累计面板在为称号时的位置*/
    public Vector3 leiJiKnifePos;/*累计面板在为刀皮时的位置*/
    public Vector3 leiJiNormalPos;/*累计面板在没有称号和刀皮时的位置*/
    public UIPanel leiJiTitleAndKnife;
    public Vector4 leiJiTitleVector4;/*累计面板在为称号时的尺寸*/
    public Vector4 leiJiKnifeVector4;/*累计面板在为刀皮时的尺寸*/
    public Vector4 leiJiNormalVector4;/*累计面板在没有称号和刀皮时的尺寸*/
    public GameObject leiJiTitle;
    public GameObject leiJiKnife;
    public Vector2 normal;

    /// <summary>
    /// If any required reference is unbound, only a debug warning is logged and nothing is created
    /// or subscribed, so the panel never refreshes.
    /// </summary>
    private void Awake()
    {
        if (timeLabel == null || leiJiKnife == null || leiJiTitle == null || leiJiTitleAndKnife == null || leiJiWideget == null || uiGrid == null || templateRewardItem == null || centerOnChild == null || leijiObj==null
            || closeBtn == null || labelProgress == null || progress == null || linkGroup == null || titleLab == null || rewardBtn == null || rewardedObj == null || scrollView==null || rewardGrid==null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("NewChrageDayPanel bind error");
            }
            return;
        }

        // Rows are created before any event hookup so the pool matches the list size at load;
        // InitRewardList grows it later if the list gets longer.
        InitReward();
        EventDelegate.Add(rewardBtn.onClick, OnGetReward);
        EventDelegate.Add(closeBtn.onClick, ClosePanel);
        _openClosePanel = GetComponent<OpenClosePanel>();
        // Content is filled when opening starts rather than here, so every open shows the
        // manager's current data.
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        GameManager gmr = GameManager.Instance;
        gmr.NewContinueChargeDayMgr.CloseEvent += ClosePanel;
        gmr.NewContinueChargeDayMgr.OnChrageDayEvent += OnLoginRewardChange;
        gmr.NewContinueChargeDayMgr.TickEvent += UpDateTime;
    }

    /// <summary>
    /// Runs on every manager tick, but only writes the remaining open time while the panel is open;
    /// a closed panel keeps its last text until the next open tick.
    /// </summary>
    void UpDateTime()
    {
        GameManager gmr = GameManager.Instance;
        if (!_openClosePanel.IsOpened)
        {
            return;
        }



        timeLabel.text = string.Format(gmr.NewContinueChargeDayMgr.OpenLeftTime.TimeToString4());
    }

    /// <summary>
    /// Removes the three manager handlers added in Awake so the manager does not keep calling into
    /// a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        GameManager gmr = GameManager.Instance;
        if (gmr != null)
        {
            gmr.NewContinueChargeDayMgr.CloseEvent -= ClosePanel;
            gmr.NewContinueChargeDayMgr.OnChrageDayEvent -= OnLoginRewardChange;
            gmr.NewContinueChargeDayMgr.TickEvent -= UpDateTime;
        }
        _rewardedItemList = null;
        _leiChongRewardList = null;
    }

    void OnGetReward()
    {
    }

    /// <summary>
    /// Only creates and activates rows, named by index; their contents are filled later by
    /// InitRewardList when the panel opens.
    /// </summary>
    void InitReward()
    {
        int count = GameManager.Instance.NewContinueChargeDayMgr.ChrageInfoList.Count;
        _rewardList = new List<newContinueChargeDayItem>();
        for (int i = 0; i < count; i++)
        {
            newContinueChargeDayItem reward = GetNewContinueChargeDayItem(i);
            _rewardList.Add(reward);
        }
    }

    /// <summary>
    /// Reparenting through transform.parent keeps the world transform, so the template's local
    /// rotation and position are restored afterwards and the scale is reset to one; the grid then
    /// lays the rows out on Reposition.
    /// </summary>
    newContinueChargeDayItem GetNewContinueChargeDayItem(int index)
    {
        Transform t = templateRewardItem.transform;
        newContinueChargeDayItem reward = Instantiate(templateRewardItem, t.position, t.rotation) as newContinueChargeDayItem;
        Transform rt = reward.transform;
        rt.parent = uiGrid.transform;
        rt.localScale = Vector3.one;
        rt.localRotation = t.localRotation;
        rt.localPosition = t.localPosition;
        reward.name = index.ToString();
        reward.gameObject.SetActive(true);
        return reward;
    }

    /// <summary>
    /// Pool reuse, traced: with 5 rows and a list of 3, rows 0 to 2 are shown and get infos 0 to 2,
    /// and rows 3 and 4 are hidden; a later list of 7 adds rows 5 and 6 before filling all seven.
    /// </summary>
    void InitRewardList()
    {
        List<ChrageInfo> list = GameManager.Instance.NewContinueChargeDayMgr.ChrageInfoList;
        if (_rewardList.Count < list.Count)
        {
            for (int i = _rewardList.Count; i < list.Count; i++)
            {
                newContinueChargeDayItem reward = GetNewContinueChargeDayItem(i);
                _rewardList.Add(reward);
            }
        }

        // Rows hidden by an earlier, shorter list are shown again here, whether or not the list
        // grew past the pool.
        for (int i = 0; i < list.Count; i++)
        {
            _rewardList[i].gameObject.SetActive(true);
        }

        if (_rewardList.Count > list.Count)
        {
            for (int i = list.Count; i < _rewardList.Count; i++)
            {
                _rewardList[i].gameObject.SetActive(false);
            }
        }

        // Row i receives info i, and this sets its Day, which UpdateReward and GetRewardItem later
        // search by.
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            _rewardList[i].InitReward(list[i]);
        }
    }

    /// <summary>
    /// An OpenLeftTime of -1 puts a fixed localized string in the time label; otherwise the label
    /// is left for the next UpDateTime tick to fill.
    /// </summary>
    void OnOpenStart(object param)
    {


        if (GameManager.Instance.NewContinueChargeDayMgr.OpenLeftTime == -1)
        {
            timeLabel.text = LanUtil.GetLanStr(129502);
        }

        ruleLabel.text = LanUtil.GetLanStr(101459);
        // Rows are refreshed before UpdateScrollViewPos so the grid lays out and centers on the
        // current set of rows.
        UpdateAllReward();
        UpdateScrollViewPos();
    }

    /// <summary>
    /// Ignored while closed because OnOpenStart performs the same refresh on the next open.
    /// </summary>
    void OnLoginRewardChange()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        UpdateAllReward();
        UpdateScrollViewPos();
    }

    void OnLoginReward(LeijiInfo info)
    {
        leijiObj.SetActive(false);
    }

    newContinueChargeDayItemIcon GetItemIcon(int index)
    {


        newContinueChargeDayItemIcon item = null;
        if (index < _leiChongRewardList.Count)
        {
            item = _leiChongRewardList[index];
        }
        else
        {
            item = Instantiate(rewardIcon, rewardIcon.transform.position, rewardIcon.transform.rotation) as newContinueChargeDayItemIcon;
            item.transform.parent = rewardGrid.transform;
            item.transform.localScale = rewardIcon.transform.localScale;
            _leiChongRewardList.Add(item);
        }

        item.gameObject.SetActive(true);
        return item;
    }

    /// <summary>
    /// Rows are rebuilt first so every info has a row whose Day can match before states are
    /// applied.
    /// </summary>
    void UpdateAllReward()
    {
        InitRewardList();
        List<ChrageInfo> rewardList = GameManager.Instance.NewContinueChargeDayMgr.ChrageInfoList;
        for (int i = 0; i < rewardList.Count; i++)
        {
            UpdateReward(rewardList[i]);
        }
    }

    /// <summary>
    /// Linear search for the first row whose Day equals the info Id; with no match the state is
    /// dropped without a warning.
    /// </summary>
    void UpdateReward(ChrageInfo rewardInfo)
    {
        for (int i = 0; i < _rewardList.Count; i++)
        {
            if (_rewardList[i].Day == rewardInfo.Id)
            {
                _rewardList[i].UpdateRewardStatus(rewardInfo.RewardState);
                break;
            }
        }
    }

    /// <summary>
    /// Reposition runs first so row positions are current before centering. A CanReward of 0 leaves
    /// the scroll position alone; any other value focuses the row with that Day.
    /// </summary>
    void UpdateScrollViewPos()
    {
        uiGrid.Reposition();
        NewContinueChargeDayMgr mgr = GameManager.Instance.NewContinueChargeDayMgr;
        if (mgr.CanReward == 0)
        {
            return;
        }
        newContinueChargeDayItem reward = GetRewardItem(mgr.CanReward);
        centerOnChild.FocusOn(reward.transform);


    }

    /// <summary>
    /// Returns the first row whose Day equals day, or null after a debug warning.
    /// </summary>
    newContinueChargeDayItem GetRewardItem(int day)
    {
        for (int i = 0; i < _rewardList.Count; i++)
        {
            newContinueChargeDayItem item = _rewardList[i];
            if (item.Day == day)
            {
                return item;
            }
        }

        if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Can't find newContinueChargeDayItem:{0}", day));
        }

        return null;
    }

    /// <summary>
    /// Returns early when not open, so a manager close event on a closed panel does nothing;
    /// otherwise asks the scene's MainSceneUIManager, if there is one, to close this panel type.
    /// </summary>
    public void ClosePanel()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (mgr != null)
        {
            mgr.ClosePanel(_openClosePanel.PanelType);
        }
    }

    // ===================================================================================================================================================================
    public CampLinkGroup linkGroup;
    public UILabel titleLab;
    /// <summary>
    /// Awake wires its click to OnGetReward, and it is one of the references Awake requires before
    /// doing any setup.
    /// </summary>
    public UIButton rewardBtn;
    public OneTimeEffect rewardedEffect;
    public float effectTime;
    public GameObject rewardedObj;
    public UIScrollView scrollView;
    public UIGrid rewardGrid;
    public newContinueChargeDayItemIcon rewardIcon;
    public UILabel knifeNameLabel;
    public UISprite knifeSprite;
    public UISprite titleNameicon;
    TimerEvent _effectTimer;
}
