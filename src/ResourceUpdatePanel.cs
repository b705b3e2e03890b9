using System.Collections.Generic;
using System.Text;
using GameUpdate;
using UnityEngine;

/// <summary>
/// The in-game resource update: the progress of the update that runs it (the sub-package build's
/// GameSubPackManager, else the game system AllResourceUpdateManager), a button that runs it (or
/// continues it) as a forced update, and the reward for having all resources with its claim button.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ResourceUpdatePanel : MonoBehaviour
{
    public UILabel progressLab;
    public UISlider progressSlider;
    public UILabel rewardLab;
    public UIButton updateBtn;
    public UIButton rewardBtn;

    private OpenClosePanel _openClosePanel;

    private static List<ItemInfo> RewardList
    {
        get
        {
            GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
            return subPackMgr != null ? subPackMgr.RewardList : Singleton<GameManager>.Instance.AllResourceUpdateMgr.RewardList;
        }
    }

    private void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        EventDelegate.Add(updateBtn.onClick, OnUpdate);
        EventDelegate.Add(rewardBtn.onClick, OnReward);

        GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
        if (subPackMgr != null)
        {
            subPackMgr.OnRewardStateEvent += Refresh;
            subPackMgr.OnReceiveRewardEvent += OnReceiveReward;
        }
        else
        {
            AllResourceUpdateManager updateMgr = Singleton<GameManager>.Instance.AllResourceUpdateMgr;
            updateMgr.OnRewardStateEvent += Refresh;
            updateMgr.OnReceiveRewardEvent += OnReceiveReward;
        }
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        resourceUpdateMgr.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;
        resourceUpdateMgr.OnResourceUpdateProgressEvent += OnResourceUpdateProgress;
    }

    private void OnDestroy()
    {
        GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (subPackMgr != null)
        {
            subPackMgr.OnRewardStateEvent -= Refresh;
            subPackMgr.OnReceiveRewardEvent -= OnReceiveReward;
        }
        else if (gameMgr != null && gameMgr.AllResourceUpdateMgr != null)
        {
            gameMgr.AllResourceUpdateMgr.OnRewardStateEvent -= Refresh;
            gameMgr.AllResourceUpdateMgr.OnReceiveRewardEvent -= OnReceiveReward;
        }
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        if (resourceUpdateMgr != null)
        {
            resourceUpdateMgr.OnResourUpdateStateChangedEvent -= OnResourUpdateStateChanged;
            resourceUpdateMgr.OnResourceUpdateProgressEvent -= OnResourceUpdateProgress;
        }
    }

    private void OnOpenStart(object param)
    {
        Refresh();
    }

    private void OnResourUpdateStateChanged(ResourceUpdateState state)
    {
        Refresh();
    }

    private void OnResourceUpdateProgress(long curDownloadByte, int curLoadingCount)
    {
        Refresh();
    }

    private void Refresh()
    {
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        progressLab.text = string.Format("{0}/{1}", resourceUpdateMgr.UpdateSuccessCount, resourceUpdateMgr.NeedUpdateCount);
        progressSlider.value = resourceUpdateMgr.NeedUpdateCount == 0 ? 1f : (float)resourceUpdateMgr.UpdateSuccessCount / resourceUpdateMgr.NeedUpdateCount;

        GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
        AllResourceUpdateManager updateMgr = Singleton<GameManager>.Instance.AllResourceUpdateMgr;
        List<ItemInfo> rewardList = RewardList;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < rewardList.Count; ++i)
        {
            sb.AppendFormat("{0}x{1} ", rewardList[i].ItemId, rewardList[i].ItemCount);
        }
        rewardLab.text = sb.ToString().Trim();
        rewardBtn.gameObject.SetActive(subPackMgr != null ? subPackMgr.HasReward && subPackMgr.AllResourceUpdateSuccessed
            : updateMgr.HasReward && updateMgr.AllResourceUpdateSuccessed);
    }

    /// <summary>
    /// Shows the items received, as the game's other claims do.
    /// </summary>
    private void OnReceiveReward()
    {
        Refresh();
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr.OpenPanel(PanelType.RewardPanel))
        {
            uiMgr.GetPanel(PanelType.RewardPanel).GetComponent<RewardPanel>().UpdateReward(RewardList);
        }
    }

    /// <summary>
    /// Checks for newer resources once all are up to date; otherwise continues the update.
    /// </summary>
    private void OnUpdate()
    {
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
        AllResourceUpdateManager updateMgr = Singleton<GameManager>.Instance.AllResourceUpdateMgr;
        bool upToDate = resourceUpdateMgr.UpdateState == ResourceUpdateState.Finished && resourceUpdateMgr.UpdateResult == ResourceUpdateResult.Success;
        if (subPackMgr != null && upToDate)
        {
            subPackMgr.ForceUpdate();
        }
        else if (subPackMgr != null)
        {
            subPackMgr.ContinueForceUpdate();
        }
        else if (upToDate)
        {
            updateMgr.ForceUpdate();
        }
        else
        {
            updateMgr.ContinueForceUpdate();
        }
    }

    private void OnReward()
    {
        GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
        if (subPackMgr != null)
        {
            subPackMgr.ReqReward();
        }
        else
        {
            Singleton<GameManager>.Instance.AllResourceUpdateMgr.ReqReward();
        }
    }
}
