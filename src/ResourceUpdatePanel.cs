/*
 * Shows how far the resource update has got and the reward for finishing it, and lets the player
 * run the update or claim the reward. Awake hooks the panel's open event, the two buttons, the
 * updater's reward events and the ResourceUpdateManager's state and progress events. All of these
 * end in Refresh, which rereads every value instead of using event arguments. The Updater property
 * picks the sub-package manager when its singleton exists, else the game manager's update, and is
 * resolved anew on each use; OnDestroy unhooks the same events.
 */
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

    /// <summary>The update that runs the panel: the sub-package build's, else the game system's.</summary>
    private static IAllResourceUpdate Updater
    {
        // Resolved on every read rather than cached, so each caller sees whichever manager exists
        // at that moment; null when neither singleton exists.
        get
        {
            GameSubPackManager subPackMgr = Singleton<GameSubPackManager>.Instance;
            if (subPackMgr != null)
            {
                return subPackMgr;
            }
            GameManager gameMgr = Singleton<GameManager>.Instance;
            return gameMgr != null ? gameMgr.AllResourceUpdateMgr : null;
        }
    }

    private void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        EventDelegate.Add(updateBtn.onClick, OnUpdate);
        EventDelegate.Add(rewardBtn.onClick, OnReward);

        // Unlike OnDestroy, these subscriptions check for no null, so the updater and
        // ResourceUpdateManager must exist by the time the panel wakes.
        IAllResourceUpdate updater = Updater;
        updater.OnRewardStateEvent += Refresh;
        updater.OnReceiveRewardEvent += OnReceiveReward;
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        resourceUpdateMgr.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;
        resourceUpdateMgr.OnResourceUpdateProgressEvent += OnResourceUpdateProgress;
    }

    private void OnDestroy()
    {
        IAllResourceUpdate updater = Updater;
        if (updater != null)
        {
            updater.OnRewardStateEvent -= Refresh;
            updater.OnReceiveRewardEvent -= OnReceiveReward;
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

    /// <summary>
    /// The byte and count arguments go unused; Refresh reads the counts from the manager itself.
    /// </summary>
    private void OnResourceUpdateProgress(long curDownloadByte, int curLoadingCount)
    {
        Refresh();
    }

    private void Refresh()
    {
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        progressLab.text = string.Format("{0}/{1}", resourceUpdateMgr.UpdateSuccessCount, resourceUpdateMgr.NeedUpdateCount);
        // A zero NeedUpdateCount shows as full rather than dividing by zero; e.g. 3 of 12 updated
        // gives 0.25 beside the label 3/12.
        progressSlider.value = resourceUpdateMgr.NeedUpdateCount == 0 ? 1f : (float)resourceUpdateMgr.UpdateSuccessCount / resourceUpdateMgr.NeedUpdateCount;

        IAllResourceUpdate updater = Updater;
        List<ItemInfo> rewardList = updater.RewardList;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < rewardList.Count; ++i)
        {
            ItemConfig config = Singleton<ConfigManager>.Instance.Item.GetConfigById(rewardList[i].ItemId);
            // An item with no config shows its id in place of its name.
            string name = config == null ? rewardList[i].ItemId.ToString() : LanUtil.GetLanStr(config.ItemName);
            sb.AppendFormat("{0} x{1} ", name, rewardList[i].ItemCount);
        }
        // Trim drops the trailing space left by the last entry, e.g. "A x2 B x5".
        rewardLab.text = sb.ToString().Trim();
        // The claim button appears only when a reward is pending and every resource has updated.
        rewardBtn.gameObject.SetActive(updater.HasReward && updater.AllResourceUpdateSuccessed);
    }

    /// <summary>
    /// Shows the items received, as the game's other claims do.
    /// </summary>
    private void OnReceiveReward()
    {
        Refresh();
        UIManager uiMgr = Singleton<UIManager>.Instance;
        // The rewards go to RewardPanel only when it opens.
        if (uiMgr.OpenPanel(PanelType.RewardPanel))
        {
            uiMgr.GetPanel(PanelType.RewardPanel).GetComponent<RewardPanel>().UpdateReward(Updater.RewardList);
        }
    }

    /// <summary>
    /// Checks for newer resources once all are up to date; otherwise continues the update.
    /// </summary>
    private void OnUpdate()
    {
        ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
        // An update still running, or one that finished with a failure, takes the continue branch.
        if (resourceUpdateMgr.UpdateState == ResourceUpdateState.Finished && resourceUpdateMgr.UpdateResult == ResourceUpdateResult.Success)
        {
            Updater.ForceUpdate();
        }
        else
        {
            Updater.ContinueForceUpdate();
        }
    }

    private void OnReward()
    {
        Updater.ReqReward();
    }
}
